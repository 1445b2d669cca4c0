/*
 * Shows one avatar choice and sends a change request when it is clicked. updateUI sets the sprite
 * from the stored code and highlights it if it matches the user's current avatar. clickAvatar
 * posts the code and polls clickAvatarWait; on success that method stores the new avatar and
 * refreshes every avatar item in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Reflection;

public class eachAvatar : MonoBehaviour {

    public Image img;
    public Image selected;
    /// <summary>
    /// Avatar code such as m3 or f2, as built by the avatar list.
    /// </summary>
    public string raw;

    #region public methods
    /// <summary>
    /// Called with no argument to recheck the highlight while keeping the current code.
    /// </summary>
    public void updateUI(string _raw = null)
    {
        if (_raw != null){ raw = _raw; }
        if (raw == User.me.avatar) { selected.enabled = true;  }
        else { selected.enabled = false; } 
        img.sprite = Sprites.getAvatar(raw);
    }
    WWW response;
    WWWForm postData;
    int responseFailed = 0;
    public void clickAvatar()
    {
        postData = new WWWForm();
        // Only the avatar code is sent; the server reply decides whether the change takes effect.
        postData.AddField("avatar", raw);

        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("changeAvatar", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    void clickAvatarWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        if (response.isDone) {
            _GLOBAL.message.stopWaiting();
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null)
        {
            if (response.error == _GLOBAL.HTTPERROR)
            {
                if (responseFailed < _GLOBAL.HTTPERRORTRIES)
                {
                    responseFailed++;   
                    // Resends to the same URL with the same avatar field.
                    response = _GLOBAL.online(response.url, postData, string.Empty);
                    InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
                    return;
                }
            }
            _GLOBAL.message.printError(response.error, 3.0f);
        }
        else if (response.isDone && response.error == null)
        {
            if (json.get("status", response, string.Empty) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty), 3.0f);
            }
            else if (json.get("status", response, string.Empty) == "success")
            {
                User.me.avatar = raw;
                // Every item is refreshed, so the previously selected one loses its highlight and
                // this one gains it.
                foreach(eachAvatar ea in FindObjectsOfType<eachAvatar>())
                {
                    ea.updateUI();
                }
            }
        }
    }
    #endregion
}
