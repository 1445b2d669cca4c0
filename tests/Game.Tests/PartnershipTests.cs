/*
 * Tests the partnership screens against the server's world data, held as JSON in Server.World.
 * Enter logs in as trucker1 (user 101) or trucker2 (user 102) and builds the partnership screen
 * with its five tab components, row prefabs and the profile popup opener. It then waits for the
 * first status request to finish. MemberTab and OpenProfile open a sub-view and wait for its rows.
 * Each test calls the handlers a player's taps would call, then checks the UI, the client's User
 * state and the matching world records found through Part, Row and Account.
 */
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PartnershipTests
{
    /// <summary>
    /// Part returns null when no partnership has the id, which the delete test relies on, and Row
    /// returns null for a user absent from the named list; Account uses First and throws on an
    /// unknown id.
    /// </summary>
    static JToken Part(int id) { return Server.World["partnerships"].FirstOrDefault(p => (int)p["id"] == id); }
    static JToken Row(int part, string list, int user) { return Part(part)[list].FirstOrDefault(m => (int)m["user_id"] == user); }
    static JToken Account(int id) { return Server.World["users"].First(u => (int)u["id"] == id); }
    static T Add<T>(GameObject go) where T : MonoBehaviour { var c = go.AddComponent<T>(); GameScene.Wire(c); return c; }
    static T Get<T>(Transform parent, int i) { return parent.GetChild(i).GetComponent<T>(); }

    /// <summary>Logged in as trucker1 (trucker2 when second), in English; the partnership building with its five tabs, started on tab 1.
    /// perms: trucker1's permissions in the world before the screen asks the status.</summary>
    static partnership Enter(bool second = false, string perms = null)
    {
        if (!second) Harness.StartLoggedIn();
        else
        {
            // trucker2 goes through the full login and world choice. The tests using it start with
            // no partnership of its own, one pending invitation and one pending request.
            Harness.StartLogin();
            Harness.LogIn("trucker2", "secret2");
            Harness.Servers.enterWorld();
            Host.RunUntil(() => SceneManager.GetActiveScene().name == "Game");
        }
        // The permissions are overwritten in the world before the screen is activated, because the
        // status request made on activation delivers them to the client. In the tests below, "sw"
        // lacks m and "sm" lacks w.
        if (perms != null) Row(1, "members", 101)["permissions"] = perms;
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        var p = GameScene.Screen<partnership>(false);
        p.first = Add<partnership_first>(p.gameObject);
        p.status = Add<partnership_status>(p.gameObject);
        p.status.prefabInvitations = p.status.prefabRequests = GameScene.Prefab<eachInviteRequest>();
        p.seasson = Add<partnership_seasson>(p.TAB2);
        p.seasson.eachLeaderboard = GameScene.Prefab<eachPartLeaderboard>();
        // Milestone0 to Milestone14 each get an eachMilestone, fifteen in all; the season test
        // reads index 0 as 5,000 and index 14 as 75,000.
        p.seasson.milestones = Enumerable.Range(0, 15).Select(i => Add<eachMilestone>(GameScene.Child(p.TAB2, "Milestone" + i))).ToArray();
        p.members = Add<partnership_members>(p.TAB3);
        p.members.membersPrefab = GameScene.Prefab<eachInternalMemberPart>();
        p.members.invitationsPrefab = p.members.requestsPrefab = GameScene.Prefab<eachInternalInvitationPart>();
        p.wildcards = Add<partnership_wildcards>(p.TAB4);
        var w = Enumerable.Range(1, 3).Select(i => Add<eachWildcard>(GameScene.Child(p.TAB4, "Wildcard" + i))).ToArray();
        foreach (var c in w) c.main = p.wildcards;
        (p.wildcards.wld1, p.wildcards.wld2, p.wildcards.wld3) = (w[0], w[1], w[2]);
        p.settings = Add<partnership_settings>(p.TAB5);
        var profile = GameScene.Prefab<partnership_profile>();
        profile.AddComponent<Ricimi.Popup>();
        profile.GetComponent<partnership_profile>().memberPrefab = GameScene.Prefab<eachProfileMember>();
        GameScene.Opener(profile).name = "OpenPartnershipProfile";
        // The screen was built inactive and is switched on only after every reference is set. The
        // wait ends once no getStatusWait invoke is pending.
        p.gameObject.SetActive(true);
        Host.Frame();
        Assert.True(Host.RunUntil(() => !p.status.IsInvoking("getStatusWait")));
        return p;
    }

    static partnership_members MemberTab(partnership p, int tab, int rows)
    {
        // MemberTab always opens building tab 3 and its members list first. Tab 2 or 3 of that
        // view then switches to invitations or requests, and new[]{…}[tab - 1] selects the
        // matching parent, so tab must be 1 to 3. For example, MemberTab(p, 3, 2) waits for two
        // request rows.
        p.openTab3();
        var m = p.members;
        Assert.True(Host.RunUntil(() => !m.IsInvoking("getMembersListWait")));
        if (tab == 2) m.openTab2();
        if (tab == 3) m.openTab3();
        Assert.True(Host.RunUntil(() => new[] { m.membersParent, m.invitationsParent, m.requestsParent }[tab - 1].childCount == rows));
        return m;
    }

    /// <summary>Opens a partnership's profile from the status row, as the player does; returns it once its details show.</summary>
    static partnership_profile OpenProfile(partnership p, string row)
    {
        GameObject.Find(row).GetComponent<eachInviteRequest>().openPart();
        var pr = GameObject.Find("partnership_profile(Clone)").GetComponent<partnership_profile>();
        Host.Frame();
        Assert.True(Host.RunUntil(() => pr.details.activeSelf && !pr.IsInvoking("getPartProfileWait")));
        return pr;
    }

    [Fact]
    public void StatusAndCreate()
    {
        var s = Enter(true).status;
        // Without a partnership, trucker2 sees the create tab without the tabbed view and has one
        // invitation row and one request row, named after partnerships 3 and 2.
        Assert.True(s.tabOpenNew.activeSelf && !s.taps.activeSelf && !s.noInvitations.activeSelf);
        Assert.Equal("Rhine Movers", s.invitParent.Find("Invitation_part_3").GetComponent<eachInviteRequest>().part_name.text);
        Assert.Equal("Baltic Riders", s.reqParent.Find("Request_part_2").GetComponent<eachInviteRequest>().part_name.text);

        s.partName.text = "Night Haulers";
        // Creating is expected to leave the money at 100000 on both client and server, give the
        // creator s, m and w, and clear the pending invitation and request rows.
        s.createNewPart();
        Assert.True(Host.RunUntil(() => User.me.part_name == "Night Haulers" && s.taps.activeSelf && !s.IsInvoking("getStatusWait")));
        Assert.Equal(100000, User.company.money);
        Assert.Equal(100000, (long)Account(102)["company"]["money"]);
        Assert.Equal("smw", partnership.member.permissions);
        Assert.False(s.tabOpenNew.activeSelf || s.settingsCover.activeSelf);
        Assert.Equal(0, s.invitParent.childCount + s.reqParent.childCount);
    }

    [Fact]
    public void WithdrawOwnRequestAndInvitation()
    {
        var s = Enter(true).status;
        // Withdrawing removes both the UI row and the matching entry in that partnership's
        // requests or invitations list in the world.
        s.reqParent.Find("Request_part_2").GetComponent<eachInviteRequest>().delete();
        Assert.True(Host.RunUntil(() => s.reqParent.childCount == 0));
        Assert.Null(Row(2, "requests", 102));
        s.invitParent.Find("Invitation_part_3").GetComponent<eachInviteRequest>().delete();
        Assert.True(Host.RunUntil(() => s.invitParent.childCount == 0));
        Assert.Null(Row(3, "invitations", 102));
    }

    [Fact]
    public void Milestones()
    {
        var p = Enter();
        p.openTab2();
        var s = p.seasson;
        Assert.True(Host.RunUntil(() => s.root.activeSelf));
        Assert.Equal("5,000", s.milestones[0].milestoneText.text);
        Assert.Equal("75,000", s.milestones[14].milestoneText.text);
        Assert.True(s.milestones[1].claimedButton.activeSelf && s.milestones[2].claimButton.activeSelf);
        Assert.False(s.milestones[8].claimButton.activeSelf || s.milestones[8].claimedButton.activeSelf);
        Assert.Equal(new[] { "Baltic Riders", "Iron Convoy", "Rhine Movers" }, Enumerable.Range(0, 3).Select(i => Get<eachPartLeaderboard>(s.parent, i).partName.text));
        Assert.Equal("58,000", Get<eachPartLeaderboard>(s.parent, 0).exp.text);
        Assert.Equal(labels.seasson_end_in.Replace("%time%", "5 " + labels.days), s.seasson_ending_text.text);
    }

    [Fact]
    public void ClaimMilestone()
    {
        var p = Enter();
        p.openTab2();
        var m = p.seasson.milestones;
        Assert.True(Host.RunUntil(() => p.seasson.root.activeSelf));
        // Milestone 0 shows the too-early-member text instead of a claim button.
        Assert.True(m[0].cannotClaim.activeSelf && !m[0].claimButton.activeSelf);
        Assert.Equal(labels.too_early_member, m[0].cannotClaimText.text);
        long money = User.company.money;
        // The loop makes six claims, milestones 2 to 7. The expected claims string has one
        // character per milestone, 15 in all: n for milestone 0, which cannot be claimed; 1 for
        // milestones 1 to 7, where 1 was already claimed; and a dash for 8 to 14. Rewards are
        // checked on client and server: premium drivers five hours from now within three seconds,
        // the premium table matching the world, 20000 more money, full energy and fuel, and new
        // route values on trucks 3 and 61.
        for (int i = 2; i < 8; i++)
        {
            m[i].claimReward();
            // The lambda captures the shared loop variable i, but RunUntil runs inside the same
            // iteration, so it still sees the current milestone.
            Assert.True(Host.RunUntil(() => m[i].claimedButton.activeSelf));
        }
        Assert.InRange(User.me.premium_drivers - _GLOBAL.getTime(), 5 * 3600 - 3, 5 * 3600 + 3);
        Assert.InRange(User.me.premium_table - (int)Account(101)["premium_table"], -3, 3);
        Assert.Equal(money + 20000, User.company.money);
        Assert.Equal(money + 20000, (long)Account(101)["company"]["money"]);
        Assert.True(User.drivers.All(d => d.energy_left == 100f) && User.trucks.All(t => t.fuel_left == t.tank));
        Assert.Equal(350f, User.trucks.Find(t => t.id == 3).route_remaining);
        Assert.Equal(0.1f, User.trucks.Find(t => t.id == 61).route_remaining);
        Assert.Equal(350, (int)Account(101)["company"]["trucks_list"].First(t => (int)t["id"] == 3)["route_remaining"]);
        Assert.Equal("n1111111-------", (string)Row(1, "members", 101)["claims"]);
    }

    [Fact]
    public void MemberLists()
    {
        var p = Enter();
        var m = MemberTab(p, 1, 2);
        // A black mark means a held permission and a gray one a missing permission, so member 103
        // holds w but not m; after the edit test adds m, its members mark turns black.
        var row = GameObject.Find("Member_id_103").GetComponent<eachInternalMemberPart>();
        Assert.Equal(new[] { "roadrunner", "Scout", "4", "12,000" }, new[] { row.name.text, row.nickname.text, row.level.text, row.exp.text });
        Assert.True(row.permWildcards.color == Color.black && row.permMembers.color == Color.gray && row.editButton.activeSelf);
        m.openTab2();
        // Switching to invitations must also empty the members parent, so only the shown list has
        // rows.
        Assert.True(Host.RunUntil(() => m.invitationsParent.childCount == 1 && m.membersParent.childCount == 0));
        Assert.Equal("nightowl", Get<eachInternalInvitationPart>(m.invitationsParent, 0).name.text);
        m.openTab3();
        Assert.True(Host.RunUntil(() => m.requestsParent.childCount == 2));
        Assert.Equal("dieselqueen", Get<eachInternalInvitationPart>(m.requestsParent, 1).name.text);
        Assert.True(m.requests_list.activeSelf && !m.noRequests.activeSelf);
    }

    [Fact]
    public void Invite()
    {
        var m = MemberTab(Enter(), 1, 2);
        m.inviteUsernameField.text = "trucker2";
        m.inviteNewMember();
        Assert.True(Host.RunUntil(() => m.invitations_list.activeSelf && m.invitationsParent.childCount == 2));
        Assert.Equal("trucker2", Get<eachInternalInvitationPart>(m.invitationsParent, 1).name.text);
        Assert.Equal("", m.inviteUsernameField.text);
        Assert.NotNull(Row(1, "invitations", 102));
    }

    [Fact]
    public void EditMember()
    {
        var m = MemberTab(Enter(), 1, 2);
        var row = GameObject.Find("Member_id_103").GetComponent<eachInternalMemberPart>();
        // The editor opens with the row's state: nickname Scout and only the wildcards toggle on.
        // Saving with members added gives "mw" in the world and a black members mark.
        row.editMember();
        Assert.True(m.editMemberPanel.activeSelf && m.edit_wildcards.isOn && !m.edit_members.isOn && !m.edit_settings.isOn);
        Assert.Equal("Scout", m.edit_nickname.text);
        m.edit_nickname.text = "Navigator";
        m.edit_members.isOn = true;
        m.saveSettings();
        Assert.True(Host.RunUntil(() => row.nickname.text == "Navigator"));
        Assert.Equal("SUCCESS", GameScene.Toast("SuccessPopup"));
        Assert.Equal(Color.black, row.permMembers.color);
        Assert.Equal("mw", (string)Row(1, "members", 103)["permissions"]);

        // check: without "m" of one's own the edit buttons go
        var me = GameObject.Find("Member_id_101").GetComponent<eachInternalMemberPart>();
        me.editMember();
        m.edit_members.isOn = false;
        m.saveSettings();
        Assert.True(Host.RunUntil(() => User.me.part_perms == "sw"));
        Assert.False(me.editButton.activeSelf);
        Assert.Equal("sw", (string)Account(101)["part_perms"]);
    }

    [Fact]
    public void FireMember()
    {
        var m = MemberTab(Enter(), 1, 2);
        GameObject.Find("Member_id_103").GetComponent<eachInternalMemberPart>().editMember();
        // Firing goes through the confirm dialog. After OK, the row, the open editor and the world
        // membership are all gone.
        m.askFireMember();
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => m.membersParent.childCount == 1 && !m.editMemberPanel.activeSelf));
        Assert.Null(GameObject.Find("Member_id_103"));
        Assert.Null(Row(1, "members", 103));
    }

    [Fact]
    public void Leave()
    {
        var p = Enter();
        // Leaving also needs the confirm dialog and returns the building to tab 1 with the create
        // option, with part_id 0 on both client and server.
        MemberTab(p, 1, 2).askLeavePartnership();
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => p.TAB1.activeSelf && p.status.tabOpenNew.activeSelf));
        Assert.Equal(0, User.me.part_id);
        Assert.Null(Row(1, "members", 101));
        Assert.Equal(0, (int)Account(101)["part_id"]);
    }

    [Fact]
    public void OfficerRequestHandling()
    {
        var p = Enter();
        var m = MemberTab(p, 3, 2);
        // Accepting request row 0 adds member 105 with an empty permission string. The remaining
        // request then becomes row 0 and is deleted, leaving no requests. The invitations view is
        // then reopened through MemberTab, expecting one row.
        Get<eachInternalInvitationPart>(m.requestsParent, 0).acceptRequest();
        Assert.True(Host.RunUntil(() => m.requestsParent.childCount == 1));
        Assert.Equal("", (string)Row(1, "members", 105)["permissions"]);
        Get<eachInternalInvitationPart>(m.requestsParent, 0).delete();
        Assert.True(Host.RunUntil(() => m.requestsParent.childCount == 0));
        Assert.Empty(Part(1)["requests"]);
        m = MemberTab(p, 2, 1);
        Get<eachInternalInvitationPart>(m.invitationsParent, 0).delete();
        Assert.True(Host.RunUntil(() => m.invitationsParent.childCount == 0));
        Assert.Empty(Part(1)["invitations"]);
    }

    [Fact]
    public void OfficerRequestHandlingNeedsM()
    {
        // With only s and w, request rows show neither accept nor delete, so handling requests
        // needs m.
        var m = MemberTab(Enter(perms: "sw"), 3, 2);
        var row = Get<eachInternalInvitationPart>(m.requestsParent, 0);
        Assert.False(row.acceptButton.activeSelf || row.deleteButton.activeSelf);
    }

    [Fact]
    public void SettingsAndDelete()
    {
        var p = Enter();
        var s = p.settings;
        p.openTab5();
        Assert.True(Host.RunUntil(() => s.root.activeSelf));
        Assert.Equal(new[] { "Iron Convoy", "Long-haul crews welcome" }, new[] { s.part_name.text, s.profile_message.text });
        // trucker1 owns partnership 1 and sees the delete button. Saving writes the name,
        // open_request 0 for the switched-off toggle, and info.
        Assert.True(s.receive_requests.isOn && s.deletePartButton.activeSelf);
        s.part_name.text = "Steel Convoy";
        s.receive_requests.isOn = false;
        s.profile_message.text = "Closed for now";
        s.saveSettings();
        Assert.True(Host.RunUntil(() => GameScene.Toast("SuccessPopup") == "SUCCESS"));
        Assert.Equal("Steel Convoy|0|Closed for now", Part(1)["name"] + "|" + Part(1)["open_request"] + "|" + Part(1)["info"]);

        // The owner is changed only for this reopen of tab 5, which must hide the delete button;
        // it is set back to 101 so the delete that follows runs as owner.
        Part(1)["owner_id"] = 103;
        p.openTab5();
        Assert.True(Host.RunUntil(() => s.root.activeSelf));
        Assert.False(s.deletePartButton.activeSelf);
        Part(1)["owner_id"] = 101;

        s.askDeletePart();
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => p.TAB1.activeSelf && p.status.tabOpenNew.activeSelf));
        Assert.Null(Part(1));
        Assert.Equal(0, User.me.part_id);
    }

    [Fact]
    public void Wildcards()
    {
        var p = Enter();
        var w = p.wildcards;
        p.openTab4();
        Assert.True(Host.RunUntil(() => w.cards.activeSelf));
        // trucker1 holds 12 cards and wildcard 1 has 4 of 20. Adding moves all 12 cards, giving 16
        // / 20 with 0 left, which matches the world's wld1 value.
        Assert.Equal("12", w.yourCardsText.text);
        Assert.Equal(new[] { "4 / 20", "10% - 2H", "12" }, new[] { w.wld1.cardsText.text, w.wld1.gainText.text, w.wld1.priceText.text });
        Assert.True(w.wld1.addButton.activeSelf && w.wld2.activeButton.activeSelf && w.wld3.waitTime.activeSelf);
        Assert.Equal(_GLOBAL.getTimeFormat(_GLOBAL.intToTime(1750007200)), w.wld3.timeWaitingText.text);

        w.wld1.addCards();
        Assert.True(Host.RunUntil(() => w.wld1.cardsText.text == "16 / 20"));
        Assert.Equal("0", w.yourCardsText.text);
        Assert.Equal(16, (int)Part(1)["wld1"]);

        // Activating wildcard 2 swaps its button for a countdown whose text is the world's wld2
        // value formatted as a time.
        w.wld2.activateWildcard();
        Assert.True(Host.RunUntil(() => w.wld2.waitTime.activeSelf));
        Assert.False(w.wld2.activeButton.activeSelf);
        Assert.Equal(_GLOBAL.getTimeFormat(_GLOBAL.intToTime((int)Part(1)["wld2"])), w.wld2.timeWaitingText.text);

        // The first member row gets 5 cards, which the fill below turns into 5 / 40 on the ended
        // wildcard 3.
        Part(1)["wld3"] = Server.Now() - 60;   // ended: fillable again
        Part(1)["members"][0]["cards"] = 5;
        p.openTab4();
        Assert.True(Host.RunUntil(() => w.cards.activeSelf && w.wld3.addButton.activeSelf));
        Assert.Equal("0 / 40", w.wld3.cardsText.text);
        w.wld3.addCards();
        Assert.True(Host.RunUntil(() => w.wld3.cardsText.text == "5 / 40"));
    }

    [Fact]
    public void WildcardsActivateNeedsW()
    {
        var p = Enter(perms: "sm");
        p.openTab4();
        Assert.True(Host.RunUntil(() => p.wildcards.cards.activeSelf));
        // Without w, wildcard 2 shows neither an activate button nor an add button.
        Assert.False(p.wildcards.wld2.activeButton.activeSelf || p.wildcards.wld2.addButton.activeSelf);
    }

    [Fact]
    public void AllianceProfile()
    {
        var p = Enter(true);
        // Cancelling the request removes it from the world and from the status list and brings the
        // request button back; requesting again restores the world entry. The one-second run after
        // closing lets the closing popup go before OpenProfile looks up a profile clone by name
        // again.
        var pr = OpenProfile(p, "Request_part_2");
        Assert.Equal(new[] { "Baltic Riders", "captainhook", "58,000", "1/10", "North sea routes" },
            new[] { pr.partName.text, pr.owner.text, pr.currentSeason.text, pr.members.text, pr.info.text });
        Assert.Equal("Captain", Get<eachProfileMember>(pr.membersParent, 0).nickname.text);
        Assert.True(pr.cancelRequestButton.activeSelf && !pr.requestInvitationButton.activeSelf);
        pr.cancelRequestInvitation();
        Assert.True(Host.RunUntil(() => pr.requestInvitationButton.activeSelf));
        Assert.Null(Row(2, "requests", 102));
        Assert.Null(GameObject.Find("Request_part_2"));
        pr.requestInvitation();
        Assert.True(Host.RunUntil(() => pr.cancelRequestButton.activeSelf));
        Assert.NotNull(Row(2, "requests", 102));
        pr.closeProfile();
        Host.Run(1);

        pr = OpenProfile(p, "Invitation_part_3");
        Assert.True(pr.invitationButtons.activeSelf);
        pr.rejectInvitation();
        Assert.True(Host.RunUntil(() => pr.requestInvitationButton.activeSelf && !pr.invitationButtons.activeSelf));
        Assert.Null(Row(3, "invitations", 102));
    }

    [Fact]
    public void AcceptInvitation()
    {
        var p = Enter(true);
        // Accepting closes the profile, moves trucker2 into partnership 3 on client and server,
        // removes the invitation, and shows the settings cover.
        OpenProfile(p, "Invitation_part_3").acceptInvitation();
        Assert.True(Host.RunUntil(() => GameObject.Find("partnership_profile(Clone)") == null && p.status.taps.activeSelf && User.me.part_id == 3));
        Assert.Equal("Rhine Movers", User.me.part_name);
        Assert.True(p.status.settingsCover.activeSelf);
        Assert.Equal(3, (int)Account(102)["part_id"]);
        Assert.Null(Row(3, "invitations", 102));
    }
}
