/*
 * Shows one partnership that the user has asked to join or was invited to, opens its profile, and
 * withdraws the entry. delete posts part_id to one of two server actions chosen by the request
 * flag, then polls deleteWait every 0.01 s through InvokeRepeating. deleteWait retries errors
 * equal to _GLOBAL.HTTPERROR up to _GLOBAL.HTTPERRORTRIES times. Other errors and JSON "error"
 * messages are shown for 3 seconds, and a "success" status destroys the row.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Ricimi;

public class eachInviteRequest : MonoBehaviour {
    public Text part_name;
    private WWW response;
    private bool request;
    private int part_id;
    private string message;
    private WWWForm postData;
    private int responseFailed;

    public void updateUI(string part_name, int part_id, string message, bool request)
    {
        this.part_name.text = part_name;
        this.part_id = part_id;
        this.message = message;
        this.request = request;
    }

    public void openPart()
    {
        // The profile popup is given the id through this static field, so the field is set before
        // the popup opens.
        partnership_profile.profile = part_id;
        GameObject.Find("OpenPartnershipProfile").GetComponent<PopupOpener>().OpenPopup();
    }

    public void delete()
    {
        postData = new WWWForm();
        postData.AddField("part_id", part_id);

        responseFailed = 0;

        if (request)
            response = _GLOBAL.online("deleteOwnRequest", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        else
            response = _GLOBAL.online("deleteOwnInvitation", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");

        // Resolves to "deleteWait"; the string is the only link between the two methods, so
        // renaming either breaks polling.
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void deleteWait()
    {
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        // Polling stops as soon as the request is done, whatever its outcome.
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null)
        {
            // A retry posts the same form to the stored URL and polls again at 0.1 s.
            if (response.error == _GLOBAL.HTTPERROR && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            else
            {
                _GLOBAL.message.printError(response.error, 3f);
            }
        }
        else if (response.isDone && response.error == null)
        {
            // A request without a transport error can still carry status "error" in its JSON body.
            if (json.get("status", response) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response), 3f);
            }
            else if (json.get("status", response) == "success")
            {
                Destroy(this.gameObject);
            }
        }
    }
}
