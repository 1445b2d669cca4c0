/*
 * Shows the user's friends list and the seats at the user's coffee table, and lets the user
 * collect the coffees. getFriends clears old list items and sends a request. getFriendsWait polls
 * that request, resends on the configured HTTP error, and on success builds one item per
 * friendship, fills seats from the entries the user hosts, and marks friends already visited.
 * collectCoffees follows the same send-and-poll path through collectCoffeesWait, then opens the
 * seats one by one. Update eases the friends panel toward its collapsed or expanded size and
 * position.
 */
using System.Collections.Generic;
using System;
using System.Reflection;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Store;

public class coffee_shop_table : MonoBehaviour
{
    /// <summary>
    /// Friend list items made by getFriendsWait. getFriends destroys them before each new request.
    /// </summary>
    public List<GameObject> go = new List<GameObject>();
    /// <summary>
    /// Static so eachFriend.OpenProfile can read it. Profiles do not open while the panel is
    /// collapsed.
    /// </summary>
    public static bool friends_collapsed_down = true;
    public GameObject friendsList;
    public GameObject table;
    public GameObject spinner;
    public GameObject noFriendsWarning;
    public RectTransform friendsPanel;
    public GameObject friendPrefab;
    public RectTransform friendsParent;
    /// <summary>
    /// Filled in order from the user's hosted seats, and opened one at a time by openAllSeats.
    /// </summary>
    public eachSeat[] seats;
    public Text allCoffees;
    public Text currentCoffees;
    /// <summary>
    /// Set while a collect request is in flight, so repeated taps send nothing.
    /// </summary>
    bool block;

    // collapse
    private float friends_height = 26.0f;
    /// <summary>
    /// Target size and position the panel eases to: 26 high at -963 when collapsed, 270 at -840
    /// when expanded.
    /// </summary>
    private float friends_posY = -963.0f;
    private float temp_height = 270.0f;
    /// <summary>
    /// Current animated values. Update moves them toward the targets each frame.
    /// </summary>
    private float temp_posY = -840.0f;

    // ajax
    WWW response;
    WWWForm postData;
    /// <summary>
    /// Resends used so far. Each new request resets it to zero.
    /// </summary>
    int responseFailed;
    /// <summary>
    /// Index of the next seat openAllSeats opens.
    /// </summary>
    int seatNr;

    public void Start()
    {
        getFriends();
    }

    public void toggleFriends ()
    {
        // Only the targets change here. Update does the animation.
        friends_collapsed_down = !friends_collapsed_down;

        if (friends_collapsed_down)
        {
            friends_height = 26.0f;
            friends_posY = -963.0f;
        }
        else
        {
            friends_height = 270.0f;
            friends_posY = -840.0f;
        }
    }

    public void getFriends()
    {
        // kill previous list
        foreach (GameObject remove in go) {
            Destroy(remove);
        }

        go.Clear();

        // reset UI
        friends_collapsed_down = true;
        friends_height = 26.0f;
        friends_posY = -963.0f;
        friendsList.SetActive(false);
        table.SetActive(false);
        spinner.SetActive(true);

        // init request
        responseFailed = 0;
        // The callback name getFriendsWait is built from this method's name. That method is then
        // polled every 0.01 s until it cancels itself.
        response = _GLOBAL.online("getFriendsAndSeats", _ENV.URL_LOGISTICS, null,
                                                    MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    void getFriendsWait()
    {
        // no request was sent
        if (response.url == string.Empty)
        {
            // An empty url means no request went out, so polling stops and the spinner stays on.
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

            // Once the response is done, whatever the outcome, the list and table show and the
            // spinner hides.
            friendsList.SetActive(true);
            table.SetActive(true);
            spinner.SetActive(false);
        }

        // Http Error
        if (response.isDone && response.error != null)
        {
            // retry till tried enough
            if (response.error == _GLOBAL.HTTPERROR
                        && responseFailed < _GLOBAL.HTTPERRORTRIES)
            {
                // HTTPERROR responses are resent up to HTTPERRORTRIES times, with polling every
                // 0.1 s. Other errors, or running out of tries, show the error for 3 seconds.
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
                // creata a list of all friend relationships
                FriendStore friends = Friend.storeJson(response);

                // get seats
                List<Seat> seats_visited = Seat.storeJson(response).seats.FindAll(delegate (Seat Seat)
                {
                    // Seats hosted by other users, used below to mark friends already visited.
                    return Seat.host != User.me.RUNNING_ID;
                });

                List<Seat> seats_host = Seat.storeJson(response).seats.FindAll(delegate (Seat Seat)
                {
                    // Seats at the user's own table.
                    return Seat.host == User.me.RUNNING_ID;
                });

                // start generation of UI
                int increase_height = 235;
                // Grows by 235 per friend and is applied as the list's width, so 3 friends give
                // 705.
                int total_height = 0;
                // Each friendship stores both users, so the friend is whichever id is not the
                // user's RUNNING_ID.
                int friend_id = 0;

                // go through all friend relationships
                foreach (Friend friend in friends.friends)
                {
                    // get friends id in relationship:
                    friend_id = (User.me.RUNNING_ID == friend.friend1) ? friend.friend2 : friend.friend1;

                    // Create a new friend list item from prefab
                    GameObject item = Instantiate(friendPrefab);
                    // Items are named each_friend_<id> so the visited pass below can find them
                    // with GameObject.Find.
                    item.transform.parent = friendsParent;

                    // Edit it
                    item.GetComponent<eachFriend>().updateUI(friend);

                    // Set a unique name
                    item.name = "each_friend_" + friend_id;

                    // correct the scale: Why it doesn't know here?
                    item.GetComponent<RectTransform>().localScale = Vector3.one;

                    // adjust heights continously
                    total_height += increase_height;

                    // keep for later
                    go.Add(item);
                }

                // if no friend
                if (total_height == 0) {
                    // With no friendships the total stays 0 and the warning shows.
                    noFriendsWarning.SetActive(true);
                } 
                else
                {
                    noFriendsWarning.SetActive(false);
                }

                // update positoin of list
                friendsParent.sizeDelta = new Vector2(total_height, friendsParent.sizeDelta.y);
                friendsParent.localPosition = new Vector3(5000.0f, 0.0f, friendsParent.localScale.z);

                // update coffee tables
                int loop = 0;
                int nr_clients = 0;

                // reset seats
                foreach (eachSeat seat in seats)
                {
                    try
                    {
                        // Seats take the hosted entries in order. Once those run out, indexing
                        // past the list throws and the catch empties the remaining seats.
                        // nr_clients counts only the filled seats.
                        seat.updateSeat(seats_host[loop++]);
                        nr_clients++;
                    }
                    catch (Exception)
                    {
                        seat.emptySeat();
                    }
                }

                // update already visited
                foreach (Seat seat in seats_visited)
                {
                    try
                    {
                        // Shows the time left in the 24-hour window, rounded up to whole hours. A
                        // visit 10 hours ago gives (86400 - 36000) / 3600 = 14, shown as "14 h". A
                        // host with no list item makes Find return null, and that exception is
                        // ignored.
                        GameObject.Find("each_friend_"+seat.host).GetComponent<eachFriend>().visited(Mathf.CeilToInt((seat.time + 86400 - _GLOBAL.getTime()) / 3600.0f) + " h");
                    }
                    catch (Exception)
                    {

                    }
                }

                currentCoffees.text = nr_clients.ToString();
                allCoffees.text = json.get("data.all_coffees", response, string.Empty, false);
            }
        }

    }

    public void collectCoffees ()
    {
        // remove multiple requests
        if (block)
            return;

        // block stays set until collectCoffeesWait sees the request done or unsent. The friends
        // panel is also collapsed.
        block = true;
        friends_collapsed_down = true;
        friends_height = 26.0f;
        friends_posY = -963.0f;

        // init request
        responseFailed = 0;
        response = _GLOBAL.online("collectCoffees", _ENV.URL_LOGISTICS, null,                                       
                                                    MethodBase.GetCurrentMethod().Name + "Wait");

        InvokeRepeating(MethodBase.GetCurrentMethod().Name + "Wait", 0.01f, 0.01f);
    }

    void collectCoffeesWait ()
    {
        // no request was sent
        if (response.url == string.Empty)
        {
            CancelInvoke(MethodBase.GetCurrentMethod().Name);
            // Clearing block here lets the user tap again when no request was sent.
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
                // Success restarts the staggered opening from the first seat and resets the shown
                // count to 0.
                seatNr = 0;
                openAllSeats();
                allCoffees.text = json.get("data.coffees", response, string.Empty, false);
                currentCoffees.text = "0";
            }
        }
    }

    public void openAllSeats ()
    {
        // Opens one seat, then schedules itself 0.2 s later for the next until the last. Four
        // seats open at 0, 0.2, 0.4 and 0.6 s.
        seats[seatNr].openSeat();

        if (seatNr < seats.Length - 1) {
            seatNr++;
            Invoke("openAllSeats", 0.2f);
        }
    }

    void Update ()
    {
        // Each frame closes 6 × deltaTime of the gap to the target, about a tenth at 60 fps.
        temp_height = Mathf.Lerp(temp_height, friends_height, 6 * UnityEngine.Time.deltaTime);
        temp_posY = Mathf.Lerp(temp_posY, friends_posY, 6 * UnityEngine.Time.deltaTime);

        friendsPanel.anchoredPosition = new Vector2(0.0f, temp_posY);
        friendsPanel.sizeDelta = new Vector2(2000.0f, temp_height);

        // Pressing H replays the staggered seat opening from the first seat.
        if (Input.GetKeyDown(KeyCode.H))
        {
            seatNr = 0;
            openAllSeats();
        }
    }
}
