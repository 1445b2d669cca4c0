/*
 * Applies the chosen language to the current scene through one of five language components and
 * keeps the choice in a static field across scene loads. In the Game scene, Start reapplies the
 * stored choice, using "ro" if none was set. In the Login scene, apply also opens the first quick
 * sign-up popup once per device.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Ricimi;

public class selectLang : MonoBehaviour
{

    public roLang ro;
    public enLang en;
    public itLang it;
    public esLang es;
    public deLang de;

    /// <summary>
    /// Static so that a choice made in the Login scene is still there when the Game scene starts.
    /// </summary>
    public static string selected= string.Empty;

    public void Start()
    {
        if (SceneManager.GetActiveScene().name == "Game")
        {
            if (selected == string.Empty)
            {
                selected = "ro";
            }
            apply(selected);
        }
    }

    public void apply(string lang)
    {
        // The code is stored even when it matches none of the five branches; such a code leaves
        // every text unchanged.
        selected = lang;
        Scene scene = SceneManager.GetActiveScene();
        if (scene.name == "Game")
        {
            if (lang == "ro")
                ro.applyGameLang();
            else if (lang == "en")
                en.applyGameLang();
            else if (lang == "it")
                it.applyGameLang();
            else if (lang == "es")
                es.applyGameLang();
            else if (lang == "de")
                de.applyGameLang();
        }
        else if (SceneManager.GetActiveScene().name == "Login")
        {
            if (lang == "ro")
                    ro.applyStartLang();
                else if (lang == "en")
                    en.applyStartLang();
                else if (lang == "it")
                    it.applyStartLang();
                else if (lang == "es")
                    es.applyStartLang();
                else if (lang == "de")
                    de.applyStartLang();

            // The easyPassed flag in PlayerPrefs is set right after the popup opens. Later calls,
            // including ones in later sessions, skip it.
            if (PlayerPrefs.GetInt("easyPassed", 0) == 0)
            {
                FindObjectOfType<selectServer>().easy1.OpenPopup();
                PlayerPrefs.SetInt("easyPassed", 1);
            }
        }
    }
}
