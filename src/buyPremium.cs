/*
 * Controls the premium purchase panel. Start hides the three availability panels and shows the
 * payment button or vtp_100 depending on whether the user is "demo". It then sends the player's
 * level to getPremiumAvailable and polls getPremiumWait. The reply decides which button and which
 * one availability panel to show. openPayPal opens _ENV.URL_PP with the player's running id
 * appended.
 */
using System.Reflection;
using UnityEngine;

public class buyPremium : MonoBehaviour {

    public GameObject fullAvailable, noInAppAvailable, PayPalOnly, PayPalButton, vtp_100, spinner, root;
    private WWW response;
    private WWWForm postData;
    private int responseFailed;

	public void openPayPal()
    {
        Application.OpenURL(_ENV.URL_PP + User.me.RUNNING_ID);
    }

    public void closePanel()
    {
        root.SetActive(false);
    }

    public void openPanel()
    {
        root.SetActive(true);
    }

    public void Start()
    {
        fullAvailable.SetActive(false);
        noInAppAvailable.SetActive(false);
        PayPalOnly.SetActive(false);
        // The "demo" check ignores letter case, and it is made again when the reply arrives.
        if (User.me.username.ToLower() == "demo")
        {
            PayPalButton.SetActive(false);
            vtp_100.SetActive(true);
        } else
        {
            PayPalButton.SetActive(true);
            vtp_100.SetActive(false);
        }

        postData = new WWWForm();
        postData.AddField("level", User.me.level);
        responseFailed = 0;
        spinner.SetActive(true);
        response = _GLOBAL.online("getPremiumAvailable", _ENV.URL_AUTH, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating("getPremiumWait", 0.01f, 0.01f);
    }

    private void getPremiumWait()
    {
        if (response.url == string.Empty)
        {
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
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
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                // The button is hidden when the server sends data.pp "0" or the user is "demo";
                // vtp_100 always shows in its place.
                if (json.get("data.pp", response) == "0" || User.me.username.ToLower() == "demo")
                {
                    PayPalButton.SetActive(false);
                    vtp_100.SetActive(true);
                }
                else
                {
                    PayPalButton.SetActive(true);
                    vtp_100.SetActive(false);
                }
                spinner.SetActive(false);
                // At most one availability panel is shown. If the value is not one of the three
                // known strings, all three stay hidden.
                if (json.get("data.available", response) == "fullAvailable")
                {
                    fullAvailable.SetActive(true);
                }
                else if (json.get("data.available", response) == "notAvailableYet")
                {
                    noInAppAvailable.SetActive(true);
                }
                else if (json.get("data.available", response) == "ppOnly")
                {
                    PayPalOnly.SetActive(true);
                }
            }
        }
    }
}
