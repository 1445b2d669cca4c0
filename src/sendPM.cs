/*
 * Sends a private message from the popup. Start fills in the recipient left in Profile.autoSendPM
 * and clears it. sendNewPM posts the recipient and text and hides the button behind a spinner.
 * sendNewPMWait polls, with the usual retry, and either restores the button on failure or closes
 * the popup on success.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class sendPM : MonoBehaviour {

    public InputField username, message;
    public GameObject sendButton, spinner;
    private WWW response;
    private WWWForm postData;
    private int responseFailed;

    private void Start()
    {
        if (Profile.autoSendPM != null && Profile.autoSendPM != string.Empty)
        {
            username.text = Profile.autoSendPM;
            // Clearing the name means a popup opened later without a profile starts empty.
            Profile.autoSendPM = string.Empty;
        }
    }

    public void sendNewPM()
    {
        postData = new WWWForm();
        postData.AddField("to", username.text);
        postData.AddField("message", message.text);
        responseFailed = 0;
        response = _GLOBAL.online("sendPM", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
        spinner.SetActive(true);
        sendButton.SetActive(false);
    }

    private void sendNewPMWait()
    {
        // With an empty url the button is brought back, so the user can try again.
        if (response.url == string.Empty)
        {
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
            spinner.SetActive(false);
            sendButton.SetActive(true);
            return;
        }

        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null)
        {
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                this.InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                // Only the final failure restores the button; while a retry runs, the spinner
                // stays.
                spinner.SetActive(false);
                sendButton.SetActive(true);
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response), 3f);
                spinner.SetActive(false);
                sendButton.SetActive(true);
            }
            else if (json.get("status", response) == "success")
            {
                _GLOBAL.message.printSuccess(json.get("message", response), 3f);
                // Destroy takes effect at the end of the frame, so the refresh below still runs.
                // The try covers the case where no PrivateMessages object exists.
                Destroy(this.gameObject);
                try
                {
                    FindObjectOfType<PrivateMessages>().refreshConversations();
                } catch (System.Exception) { }
            }
        }
    }
}
