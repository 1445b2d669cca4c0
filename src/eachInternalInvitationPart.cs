/*
 * Shows one pending partnership invitation or join request as a row, and lets a member whose
 * part_perms contains "m" accept or remove it. updateUI stores the user id and the request flag,
 * and delete later reads that flag to pick its server action. acceptRequest and delete each post
 * the user id, then poll their paired Wait method every 0.01 s through InvokeRepeating until the
 * response is done. Errors equal to _GLOBAL.HTTPERROR are retried up to _GLOBAL.HTTPERRORTRIES
 * times, and a JSON status of "success" destroys the row. The response, form and retry count are
 * shared fields, so a second call started before the first finishes replaces them.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Ricimi;

public class eachInternalInvitationPart : MonoBehaviour {
    public Text name;
    public Text level;
    public Image fill;
    public Image avatar;
    public GameObject deleteButton;
    public GameObject acceptButton;

    private int user_id;
    private WWW response;
    /// <summary>
    /// True when the row is a request to join rather than an invitation; delete picks its server
    /// action from it.
    /// </summary>
    private bool request;
    private WWWForm postData;
    /// <summary>
    /// Counts retries of the current call; each starter resets it to 0, and it is compared against
    /// _GLOBAL.HTTPERRORTRIES.
    /// </summary>
    private int responseFailed;

    public void updateUI(PartMember member, bool request)
    {
        this.request = request;
        user_id = member.user_id;
        name.text = member.username;
        level.text = member.level.ToString();
        avatar.sprite = Sprites.getAvatar(member.avatar);
        // Level progress as a fraction: with next_level 200 and current_score 50 this gives 0.005
        // * 50 = 0.25.
        fill.fillAmount = (1f / member.next_level) * member.current_score;

        // A viewer whose own part_perms lacks "m" cannot act on rows, so both buttons are hidden;
        // acceptButton is null-checked before use, unlike deleteButton.
        if(!User.me.part_perms.Contains("m"))
        {
            deleteButton.SetActive(false);
            if (acceptButton)
                acceptButton.SetActive(false);
        }
    }

    public void OpenProfile()
    {
        Profile.openProfileID = user_id;
        GameObject.Find("OpenProfile").GetComponent<PopupOpener>().OpenPopup();
    }

    public void acceptRequest()
    {
        postData = new WWWForm();
        postData.AddField("user_id", user_id);

        responseFailed = 0;

        // The last argument is "acceptRequestWait", built from this method's name; renaming either
        // method breaks both this pairing and the InvokeRepeating below, which invokes by string.
        response = _GLOBAL.online("acceptPartnershipRequest", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void acceptRequestWait()
    {
        // When the returned request has an empty URL, polling stops and no result is handled.
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }
        if (response.isDone)
        {
            // Once the request is done, the block registered under this method's name is removed
            // and polling stops before the result is read.
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        if (response.isDone && response.error != null)
        {
            // A retry reuses the stored URL and form, and restarts polling at 0.1 s because
            // polling was just cancelled above.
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
            // A request without a transport error can still carry status "error" in its JSON body,
            // which is shown for 3 seconds; any other status leaves the row in place.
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

    public void delete()
    {
        postData = new WWWForm();
        postData.AddField("user_id", user_id);

        responseFailed = 0;

        // Both server actions receive the same user_id field; only the action name depends on
        // request.
        if (request)
            response = _GLOBAL.online("deletePartnershipRequest", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        else
            response = _GLOBAL.online("deletePartnershipInvitation", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void deleteWait()
    {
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
