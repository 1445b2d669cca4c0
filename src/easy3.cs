/*
 * Last quick sign-up step. It checks that the two password fields match, then posts the username
 * saved by easy2 and both passwords to the fastRegister action. nextEasyWait polls every 0.1 s and
 * retries HTTPERROR failures like easy2 does. On success it starts a login through the loginLogic
 * on the "Canvas" object. The waiting indicator started in nextEasy is stopped only on the error
 * paths; on success it stays on, and this popup is not destroyed here.
 */
using Ricimi;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class easy3 : MonoBehaviour
{
    public Text dialog;
    public Text p_pass1;
    public Text p_pass2;
    public Text next;
    public Text cancel;

    public InputField pass1;
    public InputField pass2;

    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    public void cancelEasy()
    {
        Destroy(gameObject);
    }

    public void nextEasy()
    {
        // The mismatch check is done locally, so no request is sent. Two empty fields are equal
        // and pass this check.
        if (pass1.text != pass2.text)
        {
            _GLOBAL.message.printError(labels.new_passwords_are_different, 3f);
            return;
        }
        postData = new WWWForm();
        // Reads the static name set in easy2.nextEasy, so this step only works after that one has
        // run.
        postData.AddField("username", easy2.new_user);
        postData.AddField("password", pass1.text);
        postData.AddField("confirm_password", pass2.text);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("fastRegister", _ENV.URL_AUTH, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    private void nextEasyWait()
    {
        // An empty url stops polling and leaves the waiting indicator running.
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
            // The counter is reset only in nextEasy, so each press of next gets a fresh set of
            // HTTPERRORTRIES retries. Polling is restarted for the new request.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }
            _GLOBAL.message.stopWaiting();
            _GLOBAL.message.printError(response.error, 3f);
            FindObjectOfType<SelectCityPanel>().UI_hideSpinner();
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.stopWaiting();
                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                // Logs in with the same username and the password just registered. Both password
                // fields already held the same text.
                GameObject.Find("Canvas").GetComponent<loginLogic>().startLogin(easy2.new_user, pass1.text);
            }
        }
    }

    void Start()
    {
        dialog.text = labels.easyStep3;
        next.text = labels.next;
        cancel.text = labels.cancel;

        p_pass1.text = labels.password;
        p_pass2.text = labels.password_confirm;

        GetComponent<RectTransform>().sizeDelta = new Vector2(2800f, 0f);
    }
}
