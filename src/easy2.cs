/*
 * Second quick sign-up step: the player types a username and it is sent to the auth server's
 * checkUsername action. nextEasy saves the name in the static new_user, sends the request, then
 * calls nextEasyWait every 0.1 s until the request finishes. A response with status success opens
 * the easy3 popup and closes this one. Otherwise the server message is shown. HTTP errors equal to
 * _GLOBAL.HTTPERROR are sent again with the same form, up to _GLOBAL.HTTPERRORTRIES extra times.
 */
using Ricimi;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class easy2 : MonoBehaviour
{
    public PopupOpener easy3;
    public Text dialog;
    public Text username;
    public Text next;
    public Text cancel;

    public InputField user;
    /// <summary>
    /// Static so that easy3 can read it after this popup is destroyed; easy3 sends it as the
    /// username and as the login name.
    /// </summary>
    public static string new_user;

    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    public void cancelEasy()
    {
        Destroy(gameObject);
    }

    public void nextEasy()
    {
        new_user = user.text;
        postData = new WWWForm();
        postData.AddField("username", new_user);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        // The name built here is "nextEasyWait". That is both the polled method and the key the
        // poll later passes to removeOnlineBlock.
        response = _GLOBAL.online("checkUsername", _ENV.URL_AUTH, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    private void nextEasyWait()
    {
        // An empty url stops the polling at once, before any result or waiting-indicator handling.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            _GLOBAL.message.stopWaiting();
        }

        if (response.isDone && response.error != null)
        {
            // Retry path: polling was cancelled above, so it has to be started again for the new
            // request. With HTTPERRORTRIES at 3, the form is sent at most four times.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }
            _GLOBAL.message.printError(response.error, 3f);
            FindObjectOfType<SelectCityPanel>().UI_hideSpinner();
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                // Code "900" opens releasePanel with data.remaining parsed as an int; int.Parse
                // throws if that field is not an integer. This popup stays open.
                if (json.get("code", response) == "900")
                {
                    FindObjectOfType<releasePanel>().openPanel(int.Parse(json.get("data.remaining", response)));
                    return;
                }

                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                easy3.OpenPopup();
                Destroy(gameObject);
            }

        }
    }

    void Start()
    {
        dialog.text = labels.easyStep2;
        next.text = labels.next;
        cancel.text = labels.cancel;
        username.text = labels.username;

        GetComponent<RectTransform>().sizeDelta = new Vector2(2800f, 0f);
    }
}
