/*
 * Registers an account: the four fields go to the auth register action while the spinner replaces
 * the button, and sendRegisterWait polls the reply every tenth of a second. Timeouts are resent,
 * and other failures restore the button with a message. Success logs in with the same name and
 * password through the loginLogic on the Canvas object.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class registerLogic : MonoBehaviour
{
    public InputField username;
    public InputField email;
    public InputField password;
    public InputField password_confirm;
    public registerUI ui;

    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    public void sendRegister()
    {
        postData = new WWWForm();
        postData.AddField("user", username.text);
        postData.AddField("email", email.text);
        postData.AddField("pass", password.text);
        postData.AddField("pass2", password_confirm.text);
        responseFailed = 0;
        response = _GLOBAL.online("register", _ENV.URL_AUTH, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        ui.canNotRegister();
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.1f, 0.1f);
    }

    private void sendRegisterWait()
    {
        // Nothing was sent, because a register request under this key is still running.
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
            // The retry rule matches the login's, at most three resends, and the button stays
            // hidden until the final error.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                return;
            }
            _GLOBAL.message.printError(response.error, 3f);
            ui.canRegister();
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                ui.canRegister();
                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                // startLogin opens no waiting popup, unlike sendLogin, so it is opened here and
                // the login's reply handling closes it.
                _GLOBAL.message.startWaiting();
                GameObject.Find("Canvas").GetComponent<loginLogic>().startLogin(username.text, password.text);
            }
        }
    }
}
