/*
 * Shows another player's profile and lets the viewer act on it. Start loads the profile for the
 * static openProfileID, and getProfileWait fills the name, avatar, level bar, info list, truck
 * rows and friend buttons. Every request uses the same pattern. A public method builds postData
 * and starts the call through _GLOBAL.online. InvokeRepeating then polls a matching wait method
 * every 0.01 s until the reply is done, resending on _GLOBAL.HTTPERROR up to
 * _GLOBAL.HTTPERRORTRIES times. All requests share response, postData and responseFailed, so each
 * wait method reads whichever request was started last.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Profile : MonoBehaviour
{
    /// <summary>
    /// Id of the shown player, kept by getProfile so the later friend, ban and unban forms can send
    /// it.
    /// </summary>
    private int user_id;
    public GameObject friends_request, friend_delete, friend_reject, friend_invitation, spinner, details;
    public GameObject eachTruckPrefab;
    public GameObject banChatButton, banAccButton;
    public RectTransform trucksParent;
    public Text username, company, infolist, reputation, level;
    public Image avatar, levelSlide;
    /// <summary>
    /// Truck rows created by printTrucks; only closeProfile destroys them, so they pile up if a
    /// second profile loads first.
    /// </summary>
    private List<GameObject> trucks_go = new List<GameObject>();

    /// <summary>
    /// Ban end times on the same seconds clock as _GLOBAL.getTime(). A value not later than now,
    /// such as the 0 set after an unban, counts as no active ban. The two texts hold the ban
    /// reasons.
    /// </summary>
    public int ban_chat_time;
    public int ban_acc_time;
    public string ban_chat_text;
    public string ban_acc_text;

    public GameObject banPanel;
    public InputField banReason;
    public InputField banHours;
    public Text banTextBtn;
    /// <summary>
    /// Set to "chat" or "account" by banChat or banAccount and sent by banAction and unbanAction,
    /// so one of the first two must run before either of these.
    /// </summary>
    private string _ban_type = string.Empty;

    /// <summary>
    /// Player name handed to the message popup by sendPM; that popup's Start reads it and then
    /// clears it.
    /// </summary>
    public static string autoSendPM;
    /// <summary>
    /// Must be set before this component starts, because Start loads exactly this id.
    /// </summary>
    public static int openProfileID;
    /// <summary>
    /// Avatar value sent with a friend request; it holds "0" when the profile has none.
    /// </summary>
    private string avatar_raw;
    private WWW response;
    private WWW autoRefresh;
    private WWWForm postData;
    /// <summary>
    /// Number of resends made for the current request; every method that starts a request resets it
    /// to 0.
    /// </summary>
    private int responseFailed;

    public void getProfile(int user_id)
    {
        this.user_id = user_id;
        spinner.SetActive(true);
        details.SetActive(false);
        banPanel.SetActive(false);
        postData = new WWWForm();
        postData.AddField("user_id", user_id);
        responseFailed = 0;
        // The wait method's name ("getProfileWait") goes along with the request, and the wait
        // method later passes the same name to removeOnlineBlock.
        response = _GLOBAL.online("getOtherProfile", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void getProfileWait()
    {
        // An empty url stops the polling at once, leaving the spinner and panels as they are.
        if (response.url == string.Empty)
        {
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        // A finished reply releases the online block and stops polling before it is handled; the
        // retry branch below starts polling again.
        if (response.isDone)
        {
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
            spinner.SetActive(false);
        }

        if (response.isDone && response.error != null)
        {
            // Only an error text equal to _GLOBAL.HTTPERROR is retried, with the same url and
            // form, polling at 0.1 s. Any other error, or the last failed try, is shown for 3
            // seconds.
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
                // Wrapping the profile text in braces lets the reads below use plain keys such as
                // next_level and city_id against it instead of full paths.
                string json_part = "{" + json.get("data.profile", response) + "}";

                details.SetActive(true);
                this.username.text = json.get("data.profile.username", response);
                this.avatar.sprite = Sprites.getAvatar(json.get("data.profile.avatar", response));
                // An empty avatar is stored as "0" so the friend request always sends a value.
                if (json.get("data.profile.avatar", response) != string.Empty) avatar_raw = json.get("data.profile.avatar", response);
                else avatar_raw = "0";
                this.level.text = json.get("data.profile.level", response);
                // int.Parse throws on an empty or non-numeric time. That would end this handler
                // here, with the details panel already shown.
                this.ban_chat_time = int.Parse(json.get("data.profile.ban_chat_time", response));
                this.ban_chat_text = json.get("data.profile.ban_chat_reason", response);
                this.ban_acc_time = int.Parse(json.get("data.profile.ban_user_time", response));
                this.ban_acc_text = json.get("data.profile.ban_user_reason", response);
                
                // The bar shows the share still missing to the next level. For example, next_level
                // 1000 and current_score 250 give 1 - 0.001 × 250 = 0.75.
                this.levelSlide.fillAmount = 1 - ((1/float.Parse(json.get("next_level", json_part))) * float.Parse(json.get("current_score", json_part)));

                Store.City city;
                try
                {
                    // If city_id does not parse, the handler returns here. Company, reputation,
                    // info list, ban buttons, trucks and friend buttons then keep their previous
                    // contents.
                    city = _ENV.cities.cities.Find(delegate (Store.City City)
                    { return City.id == int.Parse(json.get("city_id", json_part)); });
                }
                catch (System.Exception)
                {
                    return;
                }
                this.company.text = json.get("company_name", json_part);
                this.reputation.text = json.get("reputation", json_part);
                // Accounts younger than 2592000 s (30 days) show whole days: 200000 s gives
                // floor(2.31) = 2 days. Older ones show 30-day months: 7776000 s gives 3 months.
                if (_GLOBAL.getTime() - int.Parse(json.get("register_date", json_part)) < 2592000)
                {
                    this.infolist.text = (Mathf.FloorToInt((_GLOBAL.getTime() - int.Parse(json.get("register_date", json_part))) / 86400f)
                        + " " + labels.days + "\n");
                } else
                {
                    this.infolist.text = (Mathf.FloorToInt((_GLOBAL.getTime() - int.Parse(json.get("register_date", json_part))) / 2592000f)
                        + " " + labels.months + "\n");
                }

                // The line order after the age is fixed: city, country, money grouped with
                // separators, trucks, drivers, mechanics, trailers, then the distance added below.
                infolist.text += city.name + "\n" + city.country + "\n" + int.Parse(json.get("money", json_part)).ToString("N0") + " " + labels.currency + "\n" +
                    json.get("trucks_nr", json_part) + "\n" + json.get("drivers_nr", json_part) + "\n" +
                    json.get("mechanics_nr", json_part) + "\n" + json.get("trailers_nr", json_part) + "\n";
                
                // Viewers with rank below 2 see no ban buttons; the buttons are set on every load,
                // because the panel may have been shown before.
                if (User.me.rank < 2)
                {
                    banChatButton.SetActive(false);
                    banAccButton.SetActive(false);
                } else
               {
                    banChatButton.SetActive(true);
                    banAccButton.SetActive(true);
                }

                if (_ENV.metric)
                {
                   infolist.text += int.Parse(json.get("total_km", json_part)).ToString("N1") + " " + labels.dUnit;
                } else
                {
                    // In non-metric mode the stored kilometres are scaled by 0.621 and rounded, so
                    // 1000 becomes 621.
                    infolist.text += (Mathf.RoundToInt(int.Parse(json.get("total_km", json_part)) * 0.621f)).ToString("N1") + " " + labels.dUnit;
                }

                // Both calls read the shared response, so they must run before another request
                // replaces it.
                printTrucks();
                setFriendsButtons(json.get("data.friendship", response));
            }
        }
    }

    /// <summary>
    /// Hides all four friend buttons and then shows at most one. Only the empty check uses the
    /// friendship argument; the other checks read data.friendship fields from the shared response.
    /// An accepted value other than "0" or "1" leaves every button hidden.
    /// </summary>
    public void setFriendsButtons(string friendship)
    {
        friends_request.SetActive(false);
        friend_delete.SetActive(false);
        friend_reject.SetActive(false);
        friend_invitation.SetActive(false);

        if (friendship == string.Empty) // no relation
        {
            friends_request.SetActive(true);
        }
        else if (json.get("data.friendship.accepted", response) == "0" &&
            json.get("data.friendship.sender", response) == User.me.RUNNING_ID.ToString()) // request not accepted yet, sender is current user
        {
            friend_reject.SetActive(true);
        }
        else if (json.get("data.friendship.accepted", response) == "0" &&
            json.get("data.friendship.sender", response) != User.me.RUNNING_ID.ToString()) // request not accepted yet, sender is other user
        {
            friend_invitation.SetActive(true);
        }
        else if (json.get("data.friendship.accepted", response) == "1") // accepted friendship
        {
            friend_delete.SetActive(true);
        }
    }

    /// <summary>
    /// If a chat ban is still running, a popup offers an unban that calls unbanAction. Otherwise
    /// the ban panel opens, cleared, with 0 hours. _ban_type is set first so that either path sends
    /// "chat".
    /// </summary>
    public void banChat()
    {
        _ban_type = "chat";
        if (ban_chat_time > _GLOBAL.getTime())
        {
            // Remaining hours are rounded up: 5400 s left gives 1.5, shown as 2 hours.
            _GLOBAL.message.printDialogPopup(unbanAction, "Unban chat",
                "This player is banned on chat for " + Mathf.CeilToInt((ban_chat_time - _GLOBAL.getTime())/3600f) + " hours for the next reason: " + ban_chat_text,
                "UNBAN");
        } else
        {
            banPanel.SetActive(true);
            banReason.text = string.Empty;
            banHours.text   = "0";
            banTextBtn.text = "BAN CHAT";
        }
    }

    /// <summary>
    /// Works like banChat, but for account bans, using ban_acc_time, ban_acc_text and the type
    /// "account".
    /// </summary>
    public void banAccount()
    {
        _ban_type = "account";
        if (ban_acc_time > _GLOBAL.getTime())
        {
            _GLOBAL.message.printDialogPopup(unbanAction, "Unban Account",
                "This player is banned on account for " + Mathf.CeilToInt((ban_acc_time - _GLOBAL.getTime()) / 3600f) + " hours for the next reason: " + ban_acc_text,
                "UNBAN");
        }
        else
        {
            banPanel.SetActive(true);
            banReason.text  = string.Empty;
            banHours.text   = "0";
            banTextBtn.text = "BAN ACCOUNT";
        }
    }

    /// <summary>
    /// Sends the ban typed into the panel for the type chosen earlier. A non-numeric hours field
    /// makes int.Parse throw.
    /// </summary>
    public void banAction()
    {
        // Zero or negative hours send nothing and give no message.
        if (int.Parse(banHours.text) < 1) return;
        postData = new WWWForm();
        postData.AddField("user_id", user_id);
        postData.AddField("ban_type", _ban_type);
        postData.AddField("reason", banReason.text);
        postData.AddField("time", banHours.text);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        // Ban and unban share checkBanWait, named by a fixed string so the block name and the
        // invoke name match.
        response = _GLOBAL.online("banUser", _ENV.URL_LOGISTICS, postData, "checkBanWait");
        this.InvokeRepeating("checkBanWait", 0.01f, 0.01f);
    }

    /// <summary>
    /// Called from the unban popup; it sends the user id and the _ban_type set by banChat or
    /// banAccount.
    /// </summary>
    public void unbanAction()
    {
        postData = new WWWForm();
        postData.AddField("user_id", user_id);
        postData.AddField("ban_type", _ban_type);
        responseFailed = 0;
        _GLOBAL.message.startWaiting();
        response = _GLOBAL.online("unbanUser", _ENV.URL_LOGISTICS, postData, "checkBanWait");
        this.InvokeRepeating("checkBanWait", 0.01f, 0.01f);
    }

    /// <summary>
    /// Handles both ban and unban replies. It uses the same retry pattern as getProfileWait, but it
    /// also closes the waiting overlay.
    /// </summary>
    private void checkBanWait()
    {
        if (response.url == string.Empty)
        {
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
            return;
        }

        if (response.isDone)
        {
            // Writes the raw reply body to the Unity log.
            print(response.text);
            _GLOBAL.removeOnlineBlock(MethodBase.GetCurrentMethod().Name);
            this.CancelInvoke(MethodBase.GetCurrentMethod().Name);
            try
            {
                // Errors from closing the waiting overlay are swallowed, so the reply is still
                // handled.
                _GLOBAL.message.stopWaiting();
            }
            catch (System.Exception) { }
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
                // On success the local ban state is rebuilt from the server's action and type,
                // together with the panel's current input fields, so the next ban button click
                // picks the right path.
                banPanel.SetActive(false);
                if (json.get("data.action", response) == "ban")
                {
                    if (json.get("data.type", response) == "chat")
                    {
                        ban_chat_text   = banReason.text;
                        // The end time is the hours from the field plus now; 24 hours gives now +
                        // 86400.
                        ban_chat_time   = int.Parse(banHours.text) * 3600 + _GLOBAL.getTime();
                    }
                    else if (json.get("data.type", response) == "account")
                    {
                        ban_acc_text    = banReason.text;
                        ban_acc_time    = int.Parse(banHours.text) * 3600 + _GLOBAL.getTime();
                    }
                }
                else if (json.get("data.action", response) == "unban")
                {
                    if (json.get("data.type", response) == "chat")
                    {
                        // Zero is always in the past, so the next click opens the ban panel
                        // instead of the unban popup.
                        ban_chat_time = 0;
                    }
                    else if (json.get("data.type", response) == "account")
                    {
                        ban_acc_time = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Accepts the shown player's pending request; on success the invitation button is replaced by
    /// the delete button.
    /// </summary>
    public void acceptFriend()
    {
        postData = new WWWForm();
        postData.AddField("user_id", user_id);
        responseFailed = 0;
        response = _GLOBAL.online("acceptFriendRequest", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void acceptFriendWait()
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
                friend_invitation.SetActive(false);
                friend_delete.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sends deleteFriendRequest for the shown player; this one call serves every friend button
    /// that removes a relation.
    /// </summary>
    public void rejectFriend()
    {
        postData = new WWWForm();
        postData.AddField("user_id", user_id);
        responseFailed = 0;
        response = _GLOBAL.online("deleteFriendRequest", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    private void rejectFriendWait()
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
                // Success returns to the no-relation state, whichever of the three buttons was
                // showing.
                friend_delete.SetActive(false);
                friend_invitation.SetActive(false);
                friend_reject.SetActive(false);
                friends_request.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sends a friend request with the shown name and avatar, unless the first company location has
    /// its type 10 building at level 0.
    /// </summary>
    public void requestFriend()
    {
        try
        {
            // Any exception in this check is swallowed, so the request is still sent. This
            // includes no locations, or Find returning null because no such building exists.
            if (User.company.location[0].buildings.Find(delegate (Store.CompanyBuildings CompanyBuildings)
            { return CompanyBuildings.building_type == 10; }).level == 0)
            {
                _GLOBAL.message.printError(labels.no_coffee_house, 3f);
                return;
            }
        }
        catch (System.Exception) { }
        
        postData = new WWWForm();
        postData.AddField("user_id", user_id);
        postData.AddField("user", username.text);
        postData.AddField("avatar", avatar_raw);
        responseFailed = 0;
        response = _GLOBAL.online("sendFriendRequest", _ENV.URL_LOGISTICS, postData, MethodBase.GetCurrentMethod().Name + "Wait");
        this.InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }
    private void requestFriendWait()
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
                // This matches the state setFriendsButtons shows when the viewer is the sender of
                // a pending request.
                friends_request.SetActive(false);
                friend_reject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Builds one row per truck from the profile reply and sizes trucksParent to hold them. Earlier
    /// rows are not removed here.
    /// </summary>
    public void printTrucks()
    {
        ProfileTrucksStore AllTrucksStore = profileTrucks.storeJson(response);

        GameObject go;
        int firstHeight = 73, totalHeight = 0;
        foreach (profileTrucks truck in AllTrucksStore.trucks)
        {
            go = Instantiate(eachTruckPrefab);
            // Setting transform.parent keeps the world scale, so the local scale is reset to one
            // afterwards.
            go.transform.parent      = trucksParent;
            go.transform.localScale  = Vector3.one;
            go.GetComponent<eachProfileTruck>().updateUI(truck);

            // Each row adds a fixed 73 units, so 4 trucks make the container 292 tall.
            totalHeight += firstHeight;
            trucks_go.Add(go);
        }
        trucksParent.sizeDelta = new Vector2(trucksParent.sizeDelta.x, totalHeight);
        trucksParent.localPosition = new Vector3(0, -5000, trucksParent.localScale.z);
    }

    /// <summary>
    /// Stores the shown name for the message popup and then opens it through the PopupOpener on
    /// this object.
    /// </summary>
    public void sendPM()
    {
        autoSendPM = username.text;
        GetComponent<Ricimi.PopupOpener>().OpenPopup();
    }

    /// <summary>
    /// Destroys the truck rows made by printTrucks and empties the list, so the next profile starts
    /// without old rows.
    /// </summary>
    public void closeProfile()
    {
        if (trucks_go.Count > 0)
        {
            foreach (GameObject go in trucks_go)
            {
                Destroy(go);
            }
            trucks_go.Clear();
        }
    }

    private void Start()
    {
        getProfile(Profile.openProfileID);
    }
}

/// <summary>
/// Serializable so that JsonUtility can fill it; its public field names must match the keys of each
/// truck in the reply.
/// </summary>
[System.Serializable]
public class profileTrucks
{
    public int truck_id;
    public string plate;
    public int rating;
    public int year;
    public string paint;

    /// <summary>
    /// Reads the trucks part of the profile reply and parses it into a ProfileTrucksStore.
    /// </summary>
    public static ProfileTrucksStore storeJson(WWW response)
    {
        string json_part = json.get("data.profile.trucks", response, "trucks");

        return JsonUtility.FromJson<ProfileTrucksStore>(json_part);
    }
}

[System.Serializable]
public class ProfileTrucksStore
{
    public List<profileTrucks> trucks = new List<profileTrucks>();
}
