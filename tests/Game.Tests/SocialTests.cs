/*
 * Tests for the social screens: public and small chat, private messages, profiles with friend and
 * ban actions, leaderboard, achievements, coffee house and online players. Enter builds a
 * logged-in English scene with a header, an optional small chat and a PopupOpener named
 * "OpenProfile" whose profile popup can itself open the PM popup. Screens are created inactive,
 * given their prefab fields, then started. Other players' actions are simulated by editing
 * Server.World directly (chat, pms, friends, seats) and then calling a refresh. Two tests start a
 * request with a screen's wait key themselves, to check the screen sends nothing while it runs.
 */
using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Ricimi;
using UnityEngine;
using Xunit;
using AchievementsScreen = Achievements;
using LeaderboardScreen = Leaderboard;
using ProfileScreen = Profile;

public class SocialTests
{
    /// <summary>
    /// First throws when no user has the id.
    /// </summary>
    static JToken Player(int id) { return Server.World["users"].First(u => (int)u["id"] == id); }

    /// <summary>Logged in, in English, with the header, the small chat, and the OpenProfile opener (profile popup with its PM popup).</summary>
    static void Enter(bool chat = true)
    {
        Harness.StartLoggedIn();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        // Called only so the header exists; PMList later finds it to check its message alert.
        GameScene.Header();
        if (chat) GameScene.Screen<smallChat>();
        var p = PopupOf<ProfileScreen>();
        p.eachTruckPrefab = GameScene.Prefab<eachProfileTruck>();
        // The PM opener lives on the profile popup itself, so the profile's sendPM can open
        // sendPM(Clone), as SendPM relies on.
        var pm = p.gameObject.AddComponent<PopupOpener>();
        pm.popupPrefab = PopupOf<sendPM>().gameObject;
        pm.args = new string[0];
        // OpenProfile below looks the opener up by this name.
        GameScene.Opener(p.gameObject).name = "OpenProfile";
    }

    static T PopupOf<T>() where T : MonoBehaviour
    {
        var go = GameScene.Prefab<T>();
        // The Popup component lets the opened clones be found and closed as popups.
        go.AddComponent<Popup>();
        return go.GetComponent<T>();
    }

    /// <summary>The screen T with the fields the editor sets, started.</summary>
    static T Screen<T>(Action<T> set = null) where T : MonoBehaviour
    {
        // Created inactive so that set can fill the fields before Unity runs the component's
        // enable and start logic on activation; the frame then lets Start run.
        var s = GameScene.Screen<T>(false);
        set?.Invoke(s);
        s.gameObject.SetActive(true);
        Host.Frame();
        return s;
    }

    static GameObject Own()
    {
        var go = GameScene.Prefab<eachPM>();
        // Clones of this prefab are named "own(Clone)", which is how the chat and PM tests tell
        // the player's own messages from others'.
        go.name = "own";
        return go;
    }

    static void Bubbles(Chat c) { c.messagePrefab = GameScene.Prefab<eachPM>(); c.messageReversePrefab = Own(); }

    static void PMPrefabs(PrivateMessages p) { p.conversationPrefab = GameScene.Prefab<eachConversation>(); p.pmPrefab = GameScene.Prefab<eachPM>(); p.pmReversePrefab = Own(); }

    static T Row<T>(Transform parent, int i) { return parent.GetChild(i).GetComponent<T>(); }


    /// <summary>trucker2 writes on channel 0.</summary>
    static void Say(int id, string text)
    {
        ((JArray)Server.World["chat"]).Add(new JObject { ["id"] = id, ["channel"] = 0, ["user_id"] = 102, ["username"] = "trucker2", ["avatar"] = "f2", ["time"] = Server.Now(), ["message"] = text });
    }

    static ProfileScreen OpenProfile(int id)
    {
        // The id is static and read by the profile when it opens, so it must be set before
        // OpenPopup.
        ProfileScreen.openProfileID = id;
        GameObject.Find("OpenProfile").GetComponent<PopupOpener>().OpenPopup();
        var p = GameObject.Find("Profile(Clone)").GetComponent<ProfileScreen>();
        // The profile counts as loaded once its username text is no longer empty.
        Assert.True(Host.RunUntil(() => p.username.text != ""));
        return p;
    }

    /// <summary>The coffee house table with four seats needing levels 1-4; the coffee house is at level 2.</summary>
    static coffee_shop_table Coffee()
    {
        Enter();
        User.building.Find(b => b.building_type == 10).level = 2;
        var t = Screen<coffee_shop_table>(s =>
        {
            s.friendPrefab = GameScene.Prefab<eachFriend>();
            s.seats = Enumerable.Range(1, 4).Select(i =>
            {
                var go = GameScene.Child(s.gameObject, "seat" + i);
                // Each seat gets a CanvasGroup so its alpha can be checked. With the coffee house
                // at level 2, the seats needing levels 3 and 4 show at 0.6.
                go.AddComponent<CanvasGroup>();
                var seat = go.AddComponent<eachSeat>();
                GameScene.Wire(seat);
                seat.level_need = i;
                return seat;
            }).ToArray();
        });
        Assert.True(Host.RunUntil(() => t.table.activeSelf));
        return t;
    }

    [Fact]
    public void PublicChat()
    {
        Enter();
        var c = Screen<Chat>(Bubbles);
        // The dropdown's listener is added here, so setting dropdown.value later runs
        // changeChannel.
        c.dropdown.onValueChanged.AddListener(v => c.changeChannel());
        Assert.True(Host.RunUntil(() => c.parent.childCount == 1));
        Assert.Equal("Good morning, drivers", Row<eachPM>(c.parent, 0).message.text);

        c.message_replay.text = "Loads to Hamburg?";
        c.sendReplay();
        Assert.True(Host.RunUntil(() => c.parent.childCount == 2));
        Assert.Equal("own(Clone)", c.parent.GetChild(1).name);
        Assert.Equal("", c.message_replay.text);

        Say(3, "Yes, two");   // the 5 s poll sees a newer id and fetches it
        // The limit of 8 leaves room for one 5 s poll to pick up message 3.
        Assert.True(Host.RunUntil(() => c.parent.childCount == 3, 8));
        Assert.Equal("trucker2: Yes, two", GameObject.FindObjectOfType<smallChat>().lastMsgText.text);

        // the poll finds a newer message while a reply is still on its way: the reply shows, nothing twice
        Say(4, "Anyone else?");
        c.message_replay.text = "Thanks";
        c.sendReplay();
        // The poll runs while the reply is still pending, so a message could be added both by the
        // reply and by the poll.
        c.getNewMessages();
        Assert.True(Host.RunUntil(() => !c.replaySpinner.activeSelf));
        Host.Frame();
        var texts = Enumerable.Range(0, c.parent.childCount).Select(i => Row<eachPM>(c.parent, i).message.text).ToList();
        Assert.Contains("Thanks", texts);
        // Comparing the list with its Distinct form shows that no text appears twice.
        Assert.Equal(texts.Distinct(), texts);

        var again = PopupOf<Chat>();
        Bubbles(again);
        // The channel switch opens the new chat window through this opener name.
        GameScene.Opener(again.gameObject).name = "ChatLastMessage";
        var mute = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);   // takes the old window's getChat and never answers
        mute.Start();
        var url = _ENV.URL_LOGISTICS;
        _ENV.URL_LOGISTICS = "http://" + mute.LocalEndpoint + "/";
        c.getChat();
        // The URL is restored right after getChat, so only that call is pointed at the silent
        // listener.
        _ENV.URL_LOGISTICS = url;
        c.dropdown.value = 1;
        // The new channel is saved to PlayerPrefs before the old window goes.
        Assert.Equal(1, PlayerPrefs.GetInt("chatChannel"));
        Host.Frame();
        mute.Stop();
        // The old window is gone, and the new clone loads channel 1, which holds no messages, even
        // though the old getChat never returned.
        Assert.Null(GameObject.Find("Chat"));
        var other = GameObject.Find("Chat(Clone)").GetComponent<Chat>();
        Assert.True(Host.RunUntil(() => !other.spinner.activeSelf));
        Assert.Equal(1, other.dropdown.value);
        Assert.Equal(0, other.parent.childCount);
    }

    [Fact]
    public void SmallChat()
    {
        // No small chat is made in Enter, so the one built here is the only one.
        Enter(false);
        var s = Screen<smallChat>();
        s.startChat();
        Assert.True(Host.RunUntil(() => s.lastMsgText.text == "trucker2: Good morning, drivers"));
        Say(2, "Convoy at noon");
        // The limit of 15 gives the small chat's own polling time to fetch message 2.
        Assert.True(Host.RunUntil(() => s.lastMsgText.text == "trucker2: Convoy at noon", 15));
        s.stopChat();
        // Stopping leaves the active panel shown but cancels the repeating getLastMessage invoke.
        Assert.True(s.smallChatActive.activeSelf && !s.IsInvoking("getLastMessage"));
    }

    [Fact]
    public void PMList()
    {
        Enter();
        var p = Screen<PrivateMessages>(PMPrefabs);
        var header = GameObject.FindObjectOfType<HeaderUI>();
        // The alert is switched on first, so the assert below shows that loading the list hides
        // it.
        header.msgAlert.SetActive(true);
        Assert.True(Host.RunUntil(() => p.conversationParent.childCount == 1));
        var row = Row<eachConversation>(p.conversationParent, 0);
        Assert.Equal("trucker2", row.user.text);
        Assert.Equal("Hello neighbour!", row.message.text);
        Assert.True(row.newFrame.activeSelf);
        Assert.False(p.noMessages.activeSelf || header.msgAlert.activeSelf);

        ((JArray)Server.World["pms"]).Clear();
        p.refreshConversations();
        Assert.True(Host.RunUntil(() => !p.spinner.activeSelf));
        Assert.Equal(0, p.conversationParent.childCount);
        Assert.True(p.noMessages.activeSelf);
    }

    [Fact]
    public void PMThread()
    {
        Enter();
        var p = Screen<PrivateMessages>(PMPrefabs);
        Assert.True(Host.RunUntil(() => p.conversationParent.childCount == 1));
        Row<eachConversation>(p.conversationParent, 0).click();
        Assert.True(Host.RunUntil(() => p.pmParent.childCount == 2));
        // The first message in the thread is the player's own, so it uses the "own" prefab.
        Assert.Equal("own(Clone)", p.pmParent.GetChild(0).name);
        Assert.Equal("Hi, hauling to Hamburg today?", Row<eachPM>(p.pmParent, 0).message.text);
        Assert.Equal("Hello neighbour!", Row<eachPM>(p.pmParent, 1).message.text);
        // Opening the thread marks the received message read on the server.
        Assert.Equal(1, (int)Server.World["pms"][1]["read"]);

        p.message_replay.text = "See you there";
        p.sendReplay();
        Assert.True(GameScene.Shown("SuccessPopup", "Message sent"));
        Assert.True(Host.RunUntil(() => p.pmParent.childCount == 3));
        Assert.Equal("See you there", Row<eachPM>(p.pmParent, 2).message.text);
        Assert.Equal(102, (int)Server.World["pms"].Last()["to"]);
    }

    [Fact]
    public void SendPM()
    {
        Enter();
        var list = Screen<PrivateMessages>(PMPrefabs);
        OpenProfile(102).sendPM();
        var s = GameObject.Find("sendPM(Clone)").GetComponent<sendPM>();
        Host.Frame();
        Assert.Equal("trucker2", s.username.text);
        // autoSendPM is reset to an empty string once the PM popup has taken the recipient.
        Assert.Equal("", ProfileScreen.autoSendPM);

        s.message.text = "Need a trailer?";
        s.sendNewPM();
        Assert.True(GameScene.Shown("SuccessPopup", "Message sent"));
        // The popup closes after sending, and the list shows the new conversation with the sender
        // prefixed "YOU:".
        Assert.True(Host.RunUntil(() => GameObject.Find("sendPM(Clone)") == null && list.conversationParent.childCount == 1
            && Row<eachConversation>(list.conversationParent, 0).message.text == "YOU: Need a trailer?"));
    }

    [Fact]
    public void Profile()
    {
        Enter();
        var p = OpenProfile(102);
        Assert.Equal("trucker2", p.username.text);
        Assert.Equal("3", p.level.text);
        // The fill is 1 − 400 / 900 ≈ 0.556, compared to three decimals.
        Assert.Equal(1 - 400f / 900f, p.levelSlide.fillAmount, 3);
        Assert.Equal("Elbe Freight", p.company.text);
        Assert.StartsWith("20 days\nHamburg\nGermany\n150,000 ", p.infolist.text);
        Assert.Equal("HH-EF 201", Row<eachProfileTruck>(p.trucksParent, 0).plate.text);
        Assert.True(p.friend_delete.activeSelf);
        // trucker2 is already a friend, so only friend_delete shows; ordinary ranks show no ban
        // buttons.
        Assert.False(p.friends_request.activeSelf || p.banChatButton.activeSelf || p.banAccButton.activeSelf);
    }

    [Fact]
    public void ProfileFriendActions()
    {
        Enter();
        var p = OpenProfile(102);
        p.rejectFriend();
        Assert.True(Host.RunUntil(() => p.friends_request.activeSelf && !p.friend_delete.activeSelf));
        // Rejecting removes the friendship from the server, and the profile falls back to offering
        // a request.
        Assert.Empty(Server.World["friends"]);

        var coffee = User.building.Find(b => b.building_type == 10);
        coffee.level = 0;
        p.requestFriend();
        // A friend request needs a coffee house of at least level 1; at level 0 a warning shows
        // and nothing reaches the server.
        Assert.True(GameScene.Shown("WarningPopup", labels.no_coffee_house));
        Assert.Empty(Server.World["friends"]);

        coffee.level = 1;
        p.requestFriend();
        Assert.True(Host.RunUntil(() => p.friend_reject.activeSelf && !p.friends_request.activeSelf));
        var f = Server.World["friends"].Single();
        // The request is stored with the player (101) as sender.
        Assert.Equal(101, (int)f["sender"]);

        f["sender"] = 102;   // as though trucker2 had asked
        p.getProfile(102);
        Assert.True(Host.RunUntil(() => p.friend_invitation.activeSelf));
        p.acceptFriend();
        Assert.True(Host.RunUntil(() => p.friend_delete.activeSelf && !p.friend_invitation.activeSelf));
        // Accepting sets accepted to 1 on the same friends entry.
        Assert.Equal(1, (int)f["accepted"]);
    }

    [Fact]
    public void BanUnban()
    {
        Enter();
        User.me.rank = 2;
        // The rank is raised on both the client and the server copy of the user, so the ban
        // buttons show and the server takes the action.
        Player(101)["rank"] = 2;
        var p = OpenProfile(102);
        Assert.True(p.banChatButton.activeSelf && p.banAccButton.activeSelf);
        p.banChat();
        Assert.True(p.banPanel.activeSelf);
        Assert.Equal("BAN CHAT", p.banTextBtn.text);
        p.banAction();   // 0 hours: nothing is sent
        Host.Run(0.5f);
        Assert.True(p.banPanel.activeSelf);
        Assert.Null(GameObject.Find("GeneralWaitingPopup(Clone)"));

        p.banReason.text = "spam";
        p.banHours.text = "5";
        p.banAction();
        Assert.True(Host.RunUntil(() => !p.banPanel.activeSelf));
        // 5 hours is 18,000 seconds. The ranges allow for time passing between the request and the
        // check, with more room on the server's clock.
        Assert.InRange(p.ban_chat_time - _GLOBAL.getTime(), 17990, 18000);
        Assert.Equal("spam", (string)Player(102)["ban_chat_reason"]);
        Assert.InRange((int)Player(102)["ban_chat_time"] - Server.Now(), 17900, 18000);

        p.banChat();
        // Pressing banChat on a user already banned asks to unban instead of opening the panel.
        Assert.Equal("Unban chat", GameScene.Toast("GeneralDialogPopup"));
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => p.ban_chat_time == 0));
        Assert.Equal(0, (int)Player(102)["ban_chat_time"]);
    }

    [Fact]
    public void Leaderboard()
    {
        Enter();
        // entries = 1 puts one row on each page, so a page change swaps the single row between
        // trucker1 and trucker2.
        var l = Screen<LeaderboardScreen>(s => { s.entries = 1; s.eachLeaderboard = GameScene.Prefab<eachLeaderboard>(); });
        Func<string, bool> shows = user => !l.spinner.activeSelf && l.parent.childCount == 1 && Row<eachLeaderboard>(l.parent, 0).username.text == user;
        Assert.True(Host.RunUntil(() => shows("trucker1")));
        var row = Row<eachLeaderboard>(l.parent, 0);
        Assert.True(row.pos1.activeSelf && row.levelType.activeSelf);
        Assert.Equal("5", row.levelText.text);
        Assert.Equal("Page 1", l.pageText.text);
        Assert.False(l.nextPageBtn.activeSelf);
        // On page 1 the next button is hidden and the previous one shown; prevPage here moves to
        // page 2.
        Assert.True(l.prevPageBtn.activeSelf && l.tab1_active.activeSelf);

        l.prevPage();
        Assert.True(Host.RunUntil(() => shows("trucker2")));
        Assert.True(Row<eachLeaderboard>(l.parent, 0).pos2.activeSelf);
        Assert.Equal("Page 2", l.pageText.text);
        Assert.True(l.nextPageBtn.activeSelf);

        // an earlier leaderboard's request still runs: this page sends nothing, and a later one loads
        var earlier = _GLOBAL.online("getLeaderboard", _ENV.URL_LOGISTICS, null, "getLeaderboardWait");
        l.nextPage();
        Assert.True(Host.RunUntil(() => earlier.isDone));
        // One frame after the earlier request ends lets its handling finish before the next page
        // request.
        Host.Frame();
        l.prevPage();
        Assert.True(Host.RunUntil(() => shows("trucker2")));

        l.askLeaderboard("money");
        Assert.True(Host.RunUntil(() => shows("trucker1")));
        // 250,000 money is shown as "250.0 K".
        Assert.Equal("250.0 K", Row<eachLeaderboard>(l.parent, 0).moneyText.text);
        Assert.True(l.tab2_active.activeSelf && !l.tab1_active.activeSelf);

        var profile = PopupOf<partnership_profile>();
        profile.memberPrefab = GameScene.Prefab<eachProfileMember>();
        GameScene.Opener(profile.gameObject).name = "OpenPartnershipProfile";
        l.askLeaderboard("part-current");
        // Partnership rows carry no username, so the row with empty text is the one opened next.
        Assert.True(Host.RunUntil(() => shows("")));
        Row<eachLeaderboard>(l.parent, 0).OpenProfile();
        Assert.NotNull(GameObject.Find("partnership_profile(Clone)"));
    }

    [Fact]
    public void Achievements()
    {
        Enter();
        var a = Screen<AchievementsScreen>(s =>
        {
            // Each public eachAchievement field gets a child of the same name with a wired bar,
            // filling what the scene would hold.
            foreach (var f in typeof(AchievementsScreen).GetFields().Where(f => f.FieldType == typeof(eachAchievement)))
            {
                var bar = GameScene.Child(s.gameObject, f.Name).AddComponent<eachAchievement>();
                GameScene.Wire(bar);
                f.SetValue(s, bar);
            }
        });
        Assert.True(Host.RunUntil(() => !a.spinner.activeSelf && a.vtp_spent.level.text != ""));
        Assert.Equal("480,000 / 500,000", a.distance.value.text);
        Assert.Equal("7", a.distance.level.text);
        // 480,000 / 500,000 = 0.96 fill.
        Assert.Equal(0.96f, a.distance.progress.fillAmount, 3);
        Assert.Equal("320 / 500", a.routes.value.text);
        Assert.Equal("150 / 200", a.vtp_spent.value.text);
        Assert.Equal("2", a.vtp_spent.level.text);
    }

    [Fact]
    public void CoffeeFriendsAndSeats()
    {
        var t = Coffee();
        var tile = GameObject.Find("each_friend_102").GetComponent<eachFriend>();
        Assert.Equal("trucker2", tile.name.text);
        // The friend was visited recently, so the tile shows 23 h left and no visit button.
        Assert.Equal("23 h", tile.cannot_visit_text.text);
        Assert.False(tile.visit.activeSelf || t.noFriendsWarning.activeSelf);
        Assert.Equal(new[] { "trucker2", "trucker2", "trucker2", "" }, t.seats.Select(s => s.name.text));
        Assert.Equal(new[] { 1f, 1f, 0.6f, 0.6f }, t.seats.Select(s => s.GetComponent<CanvasGroup>().alpha));
        // Three seats hold trucker2, matching 3 coffees to collect out of 14 in all.
        Assert.Equal("3", t.currentCoffees.text);
        Assert.Equal("14", t.allCoffees.text);

        t.toggleFriends();
        Host.Run(2);
        // Expanding the friends panel animates over the 2 seconds run, ending near 265–270 high.
        Assert.InRange(t.friendsPanel.sizeDelta.y, 265f, 270.1f);
    }

    [Fact]
    public void CollectCoffees()
    {
        var t = Coffee();
        // an earlier coffee screen's collect (refused) still runs: this tap sends nothing, and a later one works
        var token = User.me.RUNNING_TOKEN;
        // The token is swapped only for this one request, so the server refuses it. It is restored
        // before the screen's own tap, which then carries a valid token.
        User.me.RUNNING_TOKEN = "expired";
        var earlier = _GLOBAL.online("collectCoffees", _ENV.URL_LOGISTICS, null, "collectCoffeesWait");
        User.me.RUNNING_TOKEN = token;
        t.collectCoffees();
        Assert.True(Host.RunUntil(() => earlier.isDone));
        Host.Frame();
        t.collectCoffees();
        // Collecting adds the 3 waiting coffees to the 14 already counted: 17.
        Assert.True(Host.RunUntil(() => t.allCoffees.text == "17"));
        Assert.Equal("0", t.currentCoffees.text);
        Host.Run(1.5f);
        // After the 1.5 s animation, the three filled seats show their coins at scale 2 with the
        // avatars hidden.
        Assert.All(t.seats.Take(3), s => Assert.True(s.coin_scale == 2f && !s.avatar.gameObject.activeSelf));
        Assert.Equal(17, (int)Player(101)["all_coffees"]);
        Assert.Equal(3, Server.World["seats"].Count(s => (int)s["collected"] == 1));

        // the next visitor's coins show again
        ((JArray)Server.World["seats"]).Add(new JObject { ["id"] = 5, ["host"] = 101, ["visitor_id"] = 102, ["collected"] = 0, ["time"] = Server.Now() });
        t.getFriends();
        Assert.True(Host.RunUntil(() => t.seats[0].avatar.gameObject.activeSelf));
        Host.Run(1.5f);
        // After the refetch, the new visitor's avatar returns and its coins fade back in, with
        // alpha above 0.9.
        Assert.True(t.seats[0].coins_group.alpha > 0.9f);
    }

    [Fact]
    public void FriendTiles()
    {
        var t = Coffee();
        var f = Server.World["friends"][0];
        f["accepted"] = 0;   // trucker2's request, not yet accepted
        t.getFriends();
        Func<eachFriend> tile = () => GameObject.Find("each_friend_102")?.GetComponent<eachFriend>();
        // An unaccepted request from trucker2 gives the tile accept and reject buttons.
        Assert.True(Host.RunUntil(() => t.table.activeSelf && tile() != null && tile().accept.activeSelf));
        var e = tile();
        Assert.True(e.reject.activeSelf);
        e.acceptFriend();
        // Accepting sets the visit wait label to "24H"; after a visit it reads "24 h".
        Assert.True(Host.RunUntil(() => e.cannot_visit_text.text == "24H"));
        Assert.Equal(1, (int)f["accepted"]);

        e.OpenProfile();   // while collapsed a touch is a drag
        Assert.Null(GameObject.Find("Profile(Clone)"));
        t.toggleFriends();
        e.OpenProfile();
        Assert.NotNull(GameObject.Find("Profile(Clone)"));

        e.visitFriend();
        Assert.True(Host.RunUntil(() => e.cannot_visit_text.text == "24 h"));
        // The visit adds a seat on the server with the player (101) as visitor.
        Assert.Equal(101, (int)Server.World["seats"].Last()["visitor_id"]);

        e.rejectFriend();
        // Rejecting removes both the tile and the server's friends entry.
        Assert.True(Host.RunUntil(() => tile() == null));
        Assert.Empty(Server.World["friends"]);
    }

    [Fact]
    public void OnlinePlayers()
    {
        Enter();
        var o = Screen<onlineUsers>(s => { s.prefab = GameScene.Prefab<eachOnlineUser>(); s.prefabTitle = GameScene.Prefab<eachOnlineUser>(); });
        // The four rows are two section titles, each followed by the players seen in that window.
        Assert.True(Host.RunUntil(() => o.parent.childCount == 4));
        var rows = Enumerable.Range(0, 4).Select(i => Row<eachOnlineUser>(o.parent, i)).ToList();
        Assert.Equal(new[] { "Last 15 minutes", "trucker1", "Last 24 hours", "trucker2" }, rows.Select(r => r.username.text));
        rows[2].openProfile();
        // Title rows use the same prefab, but opening a profile from a title does nothing.
        Assert.Null(GameObject.Find("Profile(Clone)"));
        rows[3].openProfile();
        var p = GameObject.Find("Profile(Clone)").GetComponent<ProfileScreen>();
        Assert.True(Host.RunUntil(() => p.username.text == "trucker2"));
    }
}
