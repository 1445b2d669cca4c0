using System.Reflection;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Store;

/// <summary>
/// One row in the friends list: shows the other user and the accept, reject or visit actions for
/// that relationship.
/// </summary>
public class eachFriend : MonoBehaviour
{
    public Text name;
    public Image avatar;
    public GameObject reject;
    public GameObject accept;
    public GameObject visit;
    public GameObject cannot_visit;
    public GameObject canVisitMark;
    public Text cannot_visit_text;
    Friend friend;

    // ajax
    WWW response;
    int other_user;
    bool block;
    WWWForm postData;
    int responseFailed;

    public void updateUI (Friend friend)
    {
        this.friend = friend;

        // The shown user is whichever side of the relationship is not the current user.
        if (friend.friend1 != User.me.RUNNING_ID) {
            name.text = friend.friend1_name;
            other_user = friend.friend1;
            avatar.sprite = Sprites.getAvatar(friend.friend1_avatar);
        } else {
            name.text = friend.friend2_name;
            other_user = friend.friend2;
            avatar.sprite = Sprites.getAvatar(friend.friend2_avatar);
        }

        // normalize sprite state
        accept.SetActive(false);
        reject.SetActive(false);
        visit.SetActive(false);
        cannot_visit.SetActive(false);
        canVisitMark.SetActive(true);

        // for requested friendship
        if (friend.accepted == 1) {
            visit.SetActive(true);
        } else if (friend.accepted == 0 && friend.sender == User.me.RUNNING_ID) {
            reject.SetActive(true);
        } else if (friend.accepted == 0 && friend.sender != User.me.RUNNING_ID) {
            reject.SetActive(true);
            accept.SetActive(true);
        }
    }
    
    /// <summary>
    /// Replaces the visit button with the cooldown text, e.g. "24 h".
    /// </summary>
    public void visited (string left)
    {
        visit.SetActive(false);
        cannot_visit.SetActive(true);
        canVisitMark.SetActive(false);
        cannot_visit_text.text = left;
    }

    public void OpenProfile ()
    {
        // if touch move, then deny opening this profile! it must be a drag and drop scroll movement.
        if (coffee_shop_table.friends_collapsed_down)
            return;

        // open the user profile by id
        Profile.openProfileID = other_user;
        GameObject.Find("OpenProfile").GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    // I accept the friend
    public void acceptFriend()
    {
        // Initialize Post Data
        postData = new WWWForm();
        postData.AddField("user_id", other_user);

        // init request
        responseFailed = 0;
        response = _GLOBAL.online("acceptFriendRequest", _ENV.URL_LOGISTICS, postData,
                                                    MethodBase.GetCurrentMethod().Name + "Wait");

        // The poller is found by method name plus "Wait"; renaming either side stops the reply
        // being handled.
        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    void acceptFriendWait()
    {
        // no request was sent
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        // try till the end or till success:
        if (response.isDone)
        {
            // terminate blocking
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            // stop repeating
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        // Http Error
        if (response.isDone && response.error != null)
        {
            // retry till tried enough
            if (response.error == _GLOBAL.HTTPERROR
                        && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                // A retry reuses the same url and form, so the same user id is sent again.
                response = _GLOBAL.online(response.url, postData, string.Empty);

                // jump back
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            // long term http error occured!
            else
            {
                _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        // HTTP Success
        else if (response.isDone && response.error == null)
        {
            // server error(wrong use or wrong input)
            if (json.get("status", response, string.Empty, false) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
            }
            // server success
            else if (json.get("status", response, string.Empty, false) == "success")
            {
                // Sets the accepted state locally and redraws, then shows the cooldown straight
                // away.
                friend.accepted = 1;
                updateUI(friend);
                visited("24H");
            }
        }
    }

    // visit them
    public void visitFriend()
    {
        // Ignores further taps until the current visit request is done.
        if (block)
            return;

        // stop muti clicks
        block = true;

        // Initialize Post Data
        postData = new WWWForm();
        postData.AddField("user_id", other_user);

        // init request
        responseFailed = 0;
        response = _GLOBAL.online("visitCoffeeHouse", _ENV.URL_LOGISTICS, postData,
                                                    MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    void visitFriendWait()
    {
        // no request was sent
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            block = false;
            return;
        }

        // try till the end or till success:
        if (response.isDone)
        {
            // terminate blocking
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            // stop repeating
            CancelInvoke(MethodBase.GetCurrentMethod().Name);

            // start new attempt
            block = false;
        }

        // Http Error
        if (response.isDone && response.error != null)
        {
            // retry till tried enough
            if (response.error == _GLOBAL.HTTPERROR
                        && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);

                // jump back
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            // long term http error occured!
            else
            {
                _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        // HTTP Success
        else if (response.isDone && response.error == null)
        {
            // server error(wrong use or wrong input)
            if (json.get("status", response, string.Empty, false) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
            }
            // server success
            else if (json.get("status", response, string.Empty, false) == "success")
            {
                // update
                visited("24 h");
            }
        }
    }

    public void rejectFriend()
    {
        // Initialize Post Data
        postData = new WWWForm();
        postData.AddField("user_id", other_user);

        // init request
        responseFailed = 0;
        response = _GLOBAL.online("deleteFriendRequest", _ENV.URL_LOGISTICS, postData,
                                                    MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    void rejectFriendWait()
    {
        // no request was sent
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        // try till the end or till success:
        if (response.isDone)
        {
            // terminate blocking
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);

            // stop repeating
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
        }

        // Http Error
        if (response.isDone && response.error != null)
        {
            // retry till tried enough
            if (response.error == _GLOBAL.HTTPERROR
                        && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                responseFailed++;
                response = _GLOBAL.online(response.url, postData, string.Empty);

                // jump back
                InvokeRepeating(MethodBase.GetCurrentMethod().Name, 0.1f, 0.1f);
            }
            // long term http error occured!
            else
            {
                _GLOBAL.message.printError(response.error, 3.0f);
            }
        }
        // HTTP Success
        else if (response.isDone && response.error == null)
        {
            // server error(wrong use or wrong input)
            if (json.get("status", response, string.Empty, false) == "error")
            {
                _GLOBAL.message.printError(json.get("message", response, string.Empty, false), 3.0f);
            }
            // server success
            else if (json.get("status", response, string.Empty, false) == "success")
            {
                // A rejected or withdrawn friendship removes its row; the entry in
                // coffee_shop_table.go then points at a destroyed object.
                Destroy(gameObject);
            }
        }
    }
}
