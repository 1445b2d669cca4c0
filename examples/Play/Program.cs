// The start: the host's part of the Login and Game scenes. Usage: Play [username] [password]
using System;
using System.Reflection;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

// Credentials come from the first two arguments; either one that is missing falls back to its
// default.
string user = args.Length > 0 ? args[0] : "trucker1", pass = args.Length > 1 ? args[1] : "secret1";
// _ENV.SERVER is GAME_SERVER or the default address: the server stand-in starts there unless one answers.
try { new System.Net.Sockets.TcpClient(new Uri(_ENV.SERVER).Host, new Uri(_ENV.SERVER).Port).Dispose(); }
catch (System.Net.Sockets.SocketException) { GameServer.Server.Start(_ENV.SERVER); }

// Assigned only inside the Game scene builder, so it stays null until that scene is built; the
// last wait and check read it.
HeaderUI header = null;
Host.SceneBuilders["Game"] = () =>
{
    var canvas = Scene();
    header = Wired<HeaderUI>("Header", canvas);
    Wired<smallChat>("smallChat", canvas);
    Wired<updateDispatcher>("updateDispatcher", canvas);
};

Host.SetActiveScene("Login");
// Scene() names its object "Canvas", and registerLogic finds that object with GameObject.Find to
// reach the loginLogic added here.
var login = Scene();
var loginLogic = Wire(login.AddComponent<loginLogic>());
var servers = Wire(login.AddComponent<selectServer>());
// Hidden so that the wait below turns true only once printWorlds shows the panel after a
// successful login.
servers.serversPanel.SetActive(false);
var lang = Wired<selectLang>("Languages", login);
(lang.en = lang.gameObject.AddComponent<enLang>()).lb = Wired<labels>("Buttons", login);
PlayerPrefs.SetInt("easyPassed", 1);
lang.apply("en");
Host.Frame();

// loginLogic.Start fills both fields from PlayerPrefs, so the arguments are written after the
// first frame to replace those values.
loginLogic.username.text = user;
loginLogic.password.text = pass;
loginLogic.sendLogin();
// Ends on either outcome: printWorlds shows the servers panel, or an instance of the Warning
// template appears, which Unity names "Warning(Clone)".
Host.RunUntil(() => servers.serversPanel.activeSelf || GameObject.Find("Warning(Clone)") != null);
if (!servers.serversPanel.activeSelf)
{
    Console.WriteLine("Login failed: " + GameObject.Find("Warning(Clone)").GetComponentInChildren<Text>().text);
    return 1;
}
Console.WriteLine("Logged in as " + User.me.username + "; worlds: " + string.Join(", ", servers.worlds.options.ConvertAll(o => o.text)));
servers.worlds.value = 0;
servers.enterWorld();
Host.RunUntil(() => header != null && header.level.text != "");
// header stays null when the Game scene was never built, for example when getWorld fails, and a
// warning may not exist either, hence the ?. below.
if (header == null)
{
    Console.WriteLine("World not entered: " + GameObject.Find("Warning(Clone)")?.GetComponentInChildren<Text>().text);
    return 1;
}
Console.WriteLine(User.company.company_name + " (" + User.me.username + "): " + header.level.text + ", money " + header.money.text + ", diamonds " + header.diamonds.text);
return 0;

// The objects every scene holds: the Canvas with its layers, and the messages with their popups.
static GameObject Scene()
{
    var canvas = new GameObject("Canvas");
    canvas.AddComponent<Canvas>();
    ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1280);
    foreach (var layer in new[] { "FULLBG", "NewPanel", "Dialog", "FULLBGOver", "TransparentBG" })
        Child(canvas, layer);
    var m = Wired<messages>("Messages", canvas);
    m.warningPrefab = Opener("Warning", canvas, "Top Bar", "Text Headline");
    m.waitingPrefab = Opener("GeneralWaitingPopup", canvas);
    return canvas;
}

static PopupOpener Opener(string name, GameObject canvas, params string[] path)
{
    var popup = new GameObject(name);
    popup.SetActive(false);
    popup.AddComponent<Popup>();
    var go = popup;
    foreach (var part in path) go = Child(go, part);
    // Only a popup built with a path gets a Text at the end of it, such as the Warning headline
    // under Top Bar that a failed login prints.
    if (path.Length > 0) go.AddComponent<Text>();
    var opener = Child(canvas, name + "Opener").AddComponent<PopupOpener>();
    opener.popupPrefab = popup;
    opener.args = new string[0];
    return opener;
}

static GameObject Child(GameObject parent, string name)
{
    var go = new GameObject(name);
    go.transform.SetParent(parent.transform, false);
    return go;
}

// A component on its own object, its UI fields given objects as the editor would.
static T Wired<T>(string name, GameObject parent) where T : MonoBehaviour
{
    return Wire(Child(parent, name).AddComponent<T>());
}

static T Wire<T>(T c) where T : MonoBehaviour
{
    // Reads the public instance fields of the compile-time T. A GameObject field gets a child
    // named after it. A Component field whose type comes from Text's UI assembly gets a child
    // holding that component. Any other field, such as selectServer.easy1, stays null. For
    // example, loginLogic gets children username and password with an InputField each, and
    // remember with a Toggle.
    foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        if (f.FieldType == typeof(GameObject))
            f.SetValue(c, Child(c.gameObject, f.Name));
        else if (typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Text).Assembly)
            f.SetValue(c, Child(c.gameObject, f.Name).AddComponent(f.FieldType));
    return c;
}
