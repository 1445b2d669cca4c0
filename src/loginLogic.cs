/*
 * Logs a player in: the name and password go to the auth login action, and startLoginWait polls
 * the reply every tenth of a second. A timed-out reply is resent with the same form, and any other
 * failure or an error status prints a message. On success the account goes into the static usr and
 * User.me, and the world list goes to the scene's selectServer.
 */
using Store;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class loginLogic : MonoBehaviour
{
    public InputField username;
    public InputField password;
    public Toggle remember;

    public static userStore usr;
    public static bool loggedIn = false;
    public static bool shouldUpdate = false;

    private WWW response;
    private WWWForm postData;
    private int responseFailed;
    private string user;
    private string pass;

    void Start()
    {
        // These are empty unless an earlier successful login with remember on saved them.
        username.text = PlayerPrefs.GetString("username", string.Empty);
        password.text = PlayerPrefs.GetString("password", string.Empty);
    }

    public void sendLogin()
    {
        _GLOBAL.message.startWaiting();
        startLogin(username.text, password.text);
    }

    public void startLogin(string user, string pass)
    {
        this.user = user;
        this.pass = pass;
        postData = new WWWForm();
        postData.AddField("user", user);
        postData.AddField("pass", pass);
        responseFailed = 0;
        // "startLoginWait" is both the wait key and the polled method's name. _GLOBAL drops the
        // Wait suffix, so the block key is "startLogin", the same key startLoginWait later
        // removes. Renaming either method breaks this pairing.
        response = _GLOBAL.online("login", _ENV.URL_AUTH, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    private void startLoginWait()
    {
        // An empty url means _GLOBAL.online sent nothing, because a login under this key is still
        // running.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null)
        {
            // With HTTPERRORTRIES at 3, responseFailed goes 1, 2, 3, so the login is sent at most
            // four times. The resend carries no wait key, and polling restarts because it was
            // cancelled above.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }
            _GLOBAL.message.stopWaiting();
            _GLOBAL.message.printError(response.error, 3f);
        }
        else if (response.isDone && response.error == null)
        {
            _GLOBAL.message.stopWaiting();
            // A status other than error or success shows nothing, and the waiting popup is already
            // closed.
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                usr = new UserDB().storeUserJson(response, pass);
                loggedIn = true;
                User.me = usr.user;
                shouldUpdate = json.get("data.should_update", response) == "1";
                if (remember.isOn)
                {
                    PlayerPrefs.SetString("username", user);
                    PlayerPrefs.SetString("password", pass);
                }
                // This needs a selectServer in the scene; its printWorlds swaps in the servers
                // panel.
                FindObjectOfType<selectServer>().printWorlds(World.storeJson(response));
            }
        }
    }

    public static void goToStore()
    {
        Application.OpenURL("https://store.example/haulage-game");
    }

    /// <summary>
    /// Parses a world reply (getWorld, setCompany) with the account kept from the login.
    /// </summary>
    public static userStore saveWorld(WWW response)
    {
        return new UserDB().storeWorldJson(response);
    }
}
