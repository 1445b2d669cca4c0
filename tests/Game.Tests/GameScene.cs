using System;
using System.Linq;
using System.Reflection;
using Ricimi;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects that the Game scene holds, named as the code finds them, and wires a screen's
/// public fields as the editor would: each empty field gets a child object of its own.
/// </summary>
public static class GameScene
{
    public static GameObject Canvas, Prefabs;

    public static void Build()
    {
        Canvas = new GameObject("Canvas");
        Canvas.AddComponent<Canvas>();
        ((RectTransform)Canvas.transform).sizeDelta = new Vector2(1920, 1280);
        foreach (var n in new[] { "FULLBG", "NewPanel", "Dialog", "FULLBGOver", "TransparentBG" })
            Child(Canvas, n);
        Prefabs = new GameObject("Prefabs");
        Prefabs.SetActive(false);
        var m = new GameObject("Messages").AddComponent<messages>();
        m.successPrefab = Opener(Popup("SuccessPopup", "Top Bar/Text Headline"));
        m.warningPrefab = Opener(Popup("WarningPopup", "Top Bar/Text Headline"));
        m.infoPrefab = Opener(Popup("InfoPopup", "Top Bar/Text Headline"));
        m.alertPopupPrefab = Opener(Popup("AlertPopup", "infoPopupTitle", "infoPopupMessage"));
        m.dialogPopupPrefab = Opener(Popup("GeneralDialogPopup", "DialogPopupTitle", "DialogPopupMessage", "DialogPopupOkButton", "OKGeneralDialogPopup"), true);
        m.dialogMultiplePopupPrefab = Opener(Popup("GeneralDialogMultiplePopup", "DialogPopupTitle", "DialogPopupMessage",
            "DialogPopupButton1", "GeneralDialogPopupBtn1", "DialogPopupButton2", "GeneralDialogPopupBtn2"), true);
        m.waitingPrefab = Opener(Popup("GeneralWaitingPopup"), true);
        Wire(new GameObject("Sprites").AddComponent<Sprites>());
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>An inactive popup template with a Popup, a Text at each path, and a BasicButton on each "...Btn..."/"OK..." object.</summary>
    public static GameObject Popup(string name, params string[] paths)
    {
        var root = Child(Prefabs, name);
        root.AddComponent<Popup>();
        foreach (var path in paths)
        {
            var go = root;
            foreach (var part in path.Split('/'))
                go = go.transform.Find(part)?.gameObject ?? Child(go, part);
            if (path.StartsWith("OK") || path.Contains("Btn")) go.AddComponent<BasicButton>();
            else go.AddComponent<Text>();
        }
        return root;
    }

    public static PopupOpener Opener(GameObject prefab, bool inDialog = false)
    {
        var o = Child(GameObject.Find("Canvas") ?? Canvas, prefab.name + "Opener").AddComponent<PopupOpener>();
        o.popupPrefab = prefab;
        o.openInDialog = inDialog;
        o.args = new string[0];
        return o;
    }

    /// <summary>A screen component on its own object under NewPanel, its empty fields wired.</summary>
    public static T Screen<T>(bool active = true) where T : MonoBehaviour
    {
        var go = Child(GameObject.Find("NewPanel") ?? Canvas, typeof(T).Name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        Wire(c);
        go.SetActive(active);
        return c;
    }

    /// <summary>An inactive template object (a row or card prefab) with its component wired.</summary>
    public static GameObject Prefab<T>() where T : MonoBehaviour
    {
        var go = Child(Prefabs, typeof(T).Name);
        Wire(go.AddComponent<T>());
        return go;
    }

    public static void Wire(MonoBehaviour c)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) is object v && !(v is Array a && a.Length == 0)) continue;
            var t = f.FieldType;
            if (t.IsArray && Made(c, f.Name, t.GetElementType()) != null)
            {
                var arr = Array.CreateInstance(t.GetElementType(), 10);
                for (int i = 0; i < 10; i++) arr.SetValue(Made(c, f.Name + i, t.GetElementType()), i);
                f.SetValue(c, arr);
            }
            else if (!t.IsArray) f.SetValue(c, Made(c, f.Name, t));
        }
    }

    static object Made(MonoBehaviour owner, string name, Type t)
    {
        if (t == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        if (t == typeof(GameObject)) return Child(owner.gameObject, name);
        if (t == typeof(Transform) || t == typeof(RectTransform)) return Child(owner.gameObject, name).transform;
        if (t == typeof(PopupOpener)) return Opener(Popup(name));
        if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Text).Assembly)
            return Child(owner.gameObject, name).AddComponent(t);
        return null;
    }

    /// <summary>The text shown by the last toast or dialog title of that kind, or null.</summary>
    public static string Toast(string popup)
    {
        var go = GameObject.Find(popup + "(Clone)");
        return go == null ? null : go.GetComponentsInChildren<Text>().First().text;
    }

    /// <summary>Frames until that toast shows the text (5 s at most).</summary>
    public static bool Shown(string popup, string text)
    {
        return Host.RunUntil(() => Toast(popup) == text, 5);
    }

    /// <summary>The header, its tooltips faded through their CanvasGroups as in the scene.</summary>
    public static HeaderUI Header()
    {
        var h = Screen<HeaderUI>();
        h.tooltipMoney.AddComponent<CanvasGroup>();
        h.tooltipDiamonds.AddComponent<CanvasGroup>();
        return h;
    }

    public static void Press(string button)
    {
        GameObject.Find(button).GetComponent<BasicButton>().OnPointerClick(null);
    }
}
