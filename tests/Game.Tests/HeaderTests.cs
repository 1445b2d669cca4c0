/*
 * Drives the header, clock, premium and tutorial screens end to end. Each test calls Header() to
 * log into world 1 and build the header beside a small chat, then changes server state through Me
 * or client state through the User statics. It steps frames with Host and asserts on the widgets
 * GameScene wired. Server-side values are read back through Me to confirm that the client's
 * requests reached the server. Tests that change the thread culture or the screen size restore it
 * in a finally block so later tests start from the defaults.
 */
using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Ricimi;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class HeaderTests
{
    /// <summary>
    /// The first user record in the server world; the tests compare it with User.me, so it is the
    /// logged-in player's server copy.
    /// </summary>
    static JObject Me { get { return (JObject)Server.World["users"][0]; } }

    /// <summary>Logged into world 1, English labels, and the header with the small chat beside it.</summary>
    static HeaderUI Header()
    {
        Harness.StartLoggedIn();
        HeaderUI.nextClockPoint = Tutorial.lastIndex = 0;   // statics a new game starts with
        new GameObject("Lang").AddComponent<enLang>().applyGameLang();
        // The header's root hides once no smallChat exists, so the chat is built before the
        // header.
        GameScene.Screen<smallChat>();
        var h = GameScene.Header();
        // One frame lets the header's first update fill the level, money and diamond texts.
        Host.Frame();
        return h;
    }

    /// <summary>Frames until done, giving getUpdate2's worker thread real time to parse.</summary>
    static bool Refreshed(Func<bool> done)
    {
        // The 10 ms sleep makes wall-clock time pass between frames, and 30 is the time limit
        // handed to RunUntil.
        return Host.RunUntil(() => { System.Threading.Thread.Sleep(10); return done(); }, 30);
    }

    [Fact]
    public void HeaderUpdate()
    {
        var h = Header();
        // Seed values: level 5, 250000 money shown as "250.0 K", 300 diamonds and a level bar
        // filled to 0.6.
        Assert.Equal("LV 5", h.level.text);
        Assert.Equal("250.0 K", h.money.text);
        Assert.Equal("300", h.diamonds.text);
        Assert.Equal(0.6f, h.levelSlide.fillAmount, 3);
        Assert.True(h.root.activeSelf);

        // Both flags are set so the next frame redraws; 250000 - 1500 = 248500 shows as "248.5 K",
        // and the change shows as "-1,500" in the money tooltip.
        User.company.money -= 1500;
        loginLogic.shouldUpdate = true;
        HeaderUI.forceHeaderUpdate = true;
        Host.Frame();
        Assert.Equal("248.5 K", h.money.text);
        // The same forced update also opens the general dialog with the too_old_version title.
        Assert.Equal(labels.too_old_version, GameObject.Find("DialogPopupTitle").GetComponent<Text>().text);
        Assert.Equal("-1,500", h.tooltipTextMoney.text);
        Assert.True(h.tooltipMoney.activeSelf);
        // After 2.5 s the money tooltip has faded out and been deactivated.
        Host.Run(2.5f);
        Assert.False(h.tooltipMoney.activeSelf);

        // With activeChat at 0 and an empty email, updateHeader turns the small chat panel on, and
        // about 30 s later the askForEmail popup appears.
        PlayerPrefs.SetInt("activeChat", 0);
        User.me.email = "";
        UI.updateHeader();
        Assert.True(GameObject.FindObjectOfType<smallChat>().smallChatActive.activeSelf);
        Host.Run(30.2f);
        Assert.NotNull(GameObject.Find("askForEmail(Clone)"));

        // Destroying the small chat makes the next updateHeader hide the header root.
        GameObject.Destroy(GameObject.FindObjectOfType<smallChat>().gameObject);
        Host.Frame();
        UI.updateHeader();
        Assert.False(h.root.activeSelf);
    }

    [Fact]
    public void CounterPolls()
    {
        var h = Header();
        GameScene.Screen<updateDispatcher>();
        // The server money is changed before the first poll so that a later state refresh can be
        // detected.
        Me["company"]["money"] = 260000;
        // The seed gives one player online, one unread message and one unread notification.
        Assert.True(Host.RunUntil(() => h.onlineNr.text == "1 ONLINE" && h.messagesNr.text == "1" && h.notificationsNr.text == "1"));
        Assert.True(h.msgAlert.activeSelf && h.notifsAlert.activeSelf);
        // a notification also refreshes the state
        Assert.True(Refreshed(() => User.company.money == 260000));
        // Hiding the alerts swaps each counter to its "none" marker.
        h.hidePmAlert();
        h.hideNotifAlert();
        Assert.True(h.msgNone.activeSelf && h.notifsNone.activeSelf);
        Assert.False(h.msgAlert.activeSelf || h.notifsAlert.activeSelf);
    }

    [Fact]
    public void ClockRegen()
    {
        var h = Header();
        var panel = GameScene.Screen<ClockPointsPanel>();
        panel.gameObject.AddComponent<Popup>();
        Host.Run(1.1f);
        // Seconds until the next full hour of server time; for example, 600 seconds into the hour
        // gives 3600 - 600 = 3000. nextClockPoint must track this within a second.
        int left = 3600 - _GLOBAL.getTime() % 3600;
        Assert.InRange(HeaderUI.nextClockPoint, left - 1, left + 1);
        // One-second frames are stepped until the clock moves from 6 to 7, bounded by left + 1
        // steps.
        for (int i = 0; i <= left + 1 && User.me.clock == 6; i++) Host.Frame(1f);
        Assert.Equal(7, User.me.clock);
        Server.World["time"] = (int)Server.World["time"] + left + 2;   // the server passes the same hour
        // lastUpdate is reset to 0 so that Refreshed can see the new update arrive.
        updateDispatcher.lastUpdate = 0;
        var d = GameScene.Screen<updateDispatcher>();
        d.startUpdate();
        Assert.True(Refreshed(() => updateDispatcher.lastUpdate > 0));
        // The server's hour has passed as well, but the client does not add a second point for it.
        Assert.Equal(7, User.me.clock);
        UnityEngine.Object.Destroy(d.gameObject);
        // The countdown has restarted near a full hour.
        Assert.InRange(HeaderUI.nextClockPoint, 3595, 3600);
        Host.Frame(1f);
        Assert.Equal(0.693f, h.clockSlide.fillAmount, 2);

        // Worked: 7 - 2 = 5, then the string "9" sets 9, and adding 1 fills the clock to 10, which
        // closes the panel within a second.
        UI.useClocks(2);
        Assert.Equal(5, User.me.clock);
        UI.updateClocks("9");
        Assert.Equal(9, User.me.clock);
        Assert.NotNull(panel);
        UI.addClocks(1);
        Host.Run(1);
        Assert.True(panel == null);
        // An hour of one-second frames leaves the clock at 10, so regeneration stops at the full
        // count.
        for (int i = 0; i < 3600; i++) Host.Frame(1f);
        Assert.Equal(10, User.me.clock);
    }

    [Fact]
    public void BuyClocks()
    {
        Header();
        var panel = GameScene.Screen<ClockPointsPanel>();
        panel.gameObject.AddComponent<Popup>();
        Host.Frame();
        // At 6 clocks, 4 are missing to reach 10 and the price shows "40". Buying one costs 300 -
        // 290 = 10 diamonds, and at 7 clocks the price drops to "30".
        Assert.Equal("40", panel.textDiamondsMany.text);
        panel.buyOneClock();
        Assert.True(Host.RunUntil(() => User.me.clock == 7));
        Assert.Equal(290, User.me.diamonds);
        Host.Run(1);
        Assert.Equal("30", panel.textDiamondsMany.text);

        // At 9 clocks only the one-clock button remains, and at 10 neither button shows and the
        // label reports full.
        User.me.clock = 9;
        Host.Run(1);
        Assert.False(panel.buttonMany.activeSelf);
        Assert.True(panel.buttonOne.activeSelf);
        User.me.clock = 10;
        Host.Run(1);
        Assert.False(panel.buttonOne.activeSelf);
        Assert.Equal(labels.full_of_clock_points, panel.nextClockAfter.text);

        User.me.clock = 7;
        // From 7 to 10 costs 3 clocks, so 290 - 30 = 260 diamonds on both the client and the
        // server.
        panel.buyManyClocks();
        Assert.True(Host.RunUntil(() => User.me.clock == 10));
        Assert.Equal(260, User.me.diamonds);
        Assert.Equal(260, (int)Me["diamonds"]);
        Assert.Equal(10, (int)Me["clock"]);
        Host.Run(1);
        Assert.True(panel == null);   // full: the panel closes
    }

    [Fact]
    public void IAPVTP()
    {
        Header();
        var iap = GameScene.Screen<IAPPurchase>();
        var product = new Product();
        // The vtp_100 purchase raises 300 diamonds to 400 on both sides.
        product.definition.storeSpecificId = "vtp_100";
        iap.purchaseSucc33s5(product);
        Assert.True(Host.RunUntil(() => User.me.diamonds == 400));
        Assert.Equal(400, (int)Me["diamonds"]);

        // A cancelled purchase shows no warning, while a declined payment shows its failure
        // reason.
        iap.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
        Assert.Null(GameScene.Toast("WarningPopup"));
        iap.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        Assert.Equal("FAILED - PaymentDeclined", GameScene.Toast("WarningPopup"));
    }

    [Fact]
    public void PremiumAvailability()
    {
        Header();
        var p = GameScene.Screen<buyPremium>();
        Host.Frame();
        // The spinner shows until availability arrives; then only the full-availability view and
        // the PayPal button remain.
        Assert.True(p.spinner.activeSelf);
        Assert.True(Host.RunUntil(() => p.fullAvailable.activeSelf));
        Assert.False(p.spinner.activeSelf || p.noInAppAvailable.activeSelf || p.PayPalOnly.activeSelf || p.vtp_100.activeSelf);
        Assert.True(p.PayPalButton.activeSelf);
        p.openPayPal();
        Assert.Equal(_ENV.URL_PP + "101", Host.OpenedUrls.Last());
        p.closePanel();
        Assert.False(p.root.activeSelf);
        p.openPanel();
        Assert.True(p.root.activeSelf);
    }

    [Fact]
    public void DiamondsToMoney()
    {
        Header();
        var p = GameScene.Screen<premium>();
        p.openExhangeMoneyPanel();
        Assert.Equal("0", p.exchangeMoneyInput.text);
        // 4 diamonds exchange for 1,000 money: 300 - 4 = 296 diamonds and 250000 + 1000 = 251000
        // money.
        p.exchangeMoneyInput.text = "4";
        p.updateExchangeInput();
        Assert.Equal(labels.exchange + ": 1,000 " + labels.currency, p.exchangeMoneyText.text);
        p.convertVTPtoMoney();
        Assert.True(Host.RunUntil(() => User.me.diamonds == 296));
        Assert.Equal(251000, User.company.money);
        Assert.Equal(251000, (int)Me["company"]["money"]);
    }

    [Fact]
    public void ExtendPremiumFeature()
    {
        Header();
        var p = GameScene.Screen<premium>();
        p.askForPremiumTable();
        Assert.Equal(labels.buy_premium_table.Replace("%price%", "100"), GameObject.Find("DialogPopupMessage").GetComponent<Text>().text);
        // Confirming buys the premium table for 100 diamonds (300 to 200), with an expiry more
        // than 29 days ahead, matching the server.
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(GameScene.Shown("SuccessPopup", "SUCCESS"));
        Assert.Equal(200, User.me.diamonds);
        Assert.Equal((int)Me["premium_table"], User.me.premium_table);
        Assert.True(User.me.premium_table > _GLOBAL.getTime() + 29 * 86400);
        // The dialog is closed and given 0.6 s to go before asking again, which now offers an
        // extension of 30.0 days.
        GameObject.Find("GeneralDialogPopup(Clone)").GetComponent<Popup>().Close();
        Host.Run(0.6f);
        p.askForPremiumTable();
        Assert.Equal(labels.extend_premium_table.Replace("%price%", "100").Replace("%days%", "30.0"), GameObject.Find("DialogPopupMessage").GetComponent<Text>().text);
    }

    [Fact]
    public void DiamondRefreshPremiumPopups()
    {
        Header();
        var p = GameScene.Screen<premium>();
        // getVTP pulls the server's 999 diamonds into User.me.
        Me["diamonds"] = 999;
        p.getVTP();
        Assert.True(GameScene.Shown("SuccessPopup", "SUCCESS"));
        Assert.Equal(999, User.me.diamonds);

        // Confirming the headquarters change opens the company popup; openBuyTruck records the
        // city and opens the truck shop.
        p.askForChangeCompany();
        Assert.Equal(labels.change_headquarter, GameObject.Find("DialogPopupTitle").GetComponent<Text>().text);
        GameScene.Press("OKGeneralDialogPopup");
        Assert.NotNull(GameObject.Find("companyPopup(Clone)"));
        p.openBuyTruck(1);
        Assert.Equal(1, BuyTrucksDirectly.for_city);
        Assert.NotNull(GameObject.Find("buyTrucksPopup(Clone)"));
        p.askForFastSleep();
        Assert.Equal(labels.fast_sleep_driver, GameObject.Find("infoPopupTitle").GetComponent<Text>().text);
    }

    [Fact]
    public void RateGame()
    {
        Header();
        // Built inactive so that the prefab is set before the component runs.
        var rate = GameScene.Screen<rateGame>(false);
        rate.prefab = GameScene.Opener(GameScene.Popup("RatePopup"));
        rate.prefab.popupPrefab.AddComponent<rateGamePanel>();
        User.me.rated_game = 0;
        Me["rated_game"] = 0;
        rate.gameObject.SetActive(true);
        // No popup at 9.5 s, but one by 10.5 s, so the prompt opens in between.
        Host.Run(9.5f);
        Assert.Null(GameObject.Find("RatePopup(Clone)"));
        Host.Run(1);
        var panel = GameObject.Find("RatePopup(Clone)").GetComponent<rateGamePanel>();
        // Cancelling closes the panel and stores -1 as rated_game on the server.
        panel.cancelRatingVTP();
        Assert.True(Host.RunUntil(() => panel == null));
        Assert.Equal(-1, (int)Me["rated_game"]);

        rate.OpenPrefab();
        // Sending a rating opens the store page, adds 20 diamonds (300 to 320) and sets rated_game
        // to 99 on both sides.
        GameObject.Find("RatePopup(Clone)").GetComponent<rateGamePanel>().sentRatingVTP();
        Assert.Equal("https://store.example/haulage-game", Host.OpenedUrls.Last());
        Assert.True(Host.RunUntil(() => User.me.diamonds == 320));
        Assert.Equal(99, User.me.rated_game);
        Assert.Equal(99, (int)Me["rated_game"]);
    }

    [Fact]
    public void StateRefresh()
    {
        var h = Header();
        // The seed's notification is marked read so that the refresh has to come from the timed
        // update.
        Server.World["notifications"][0]["read"] = 1;
        GameScene.Screen<updateDispatcher>();
        Me["company"]["money"] = 123456;
        Me["clock"] = 9;
        Me["company"]["trucks_list"].First(t => (int)t["id"] == 3)["route_remaining"] = 450.5;
        Me["company"]["drivers_list"].First(d => (int)d["id"] == 3)["energy_left"] = 40;
        // Right after 124.5 s of frames the local money still holds the seed's 250000; the new
        // values arrive only during Refreshed's real sleeps, and 123456 shows as "123.5 K".
        Host.Run(124.5f);
        Assert.Equal(250000, User.company.money);
        Assert.True(Refreshed(() => h.money.text == "123.5 K"));
        Assert.Equal(9, User.me.clock);
        Assert.Equal(450.5f, User.trucks.Find(t => t.id == 3).route_remaining);
        Assert.Equal(40f, User.drivers.Find(d => d.id == 3).energy_left);
        // lastUpdate takes the server time of that update.
        Assert.InRange(updateDispatcher.lastUpdate, Server.Now() - 2, Server.Now() + 1);

        // a device whose locale writes decimals with a comma reads the server's decimal point the same
        Me["company"]["trucks_list"].First(t => (int)t["id"] == 3)["route_remaining"] = 120.25;
        // DefaultThreadCurrentCulture also reaches threads started later, which CurrentCulture
        // would not; resetting it to null in finally restores the system default.
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            GameObject.FindObjectOfType<updateDispatcher>().startUpdate();
            // Waiting for a change away from 450.5 first, then expecting exactly 120.25, shows
            // that the comma locale did not misread the decimal point.
            Assert.True(Refreshed(() => User.trucks.Find(t => t.id == 3).route_remaining != 450.5f));
            Assert.Equal(120.25f, User.trucks.Find(t => t.id == 3).route_remaining);
        }
        finally { System.Globalization.CultureInfo.DefaultThreadCurrentCulture = null; }
    }

    [Fact]
    public void TutorialSteps()
    {
        Header();
        Me["bonus_truck"] = 0;
        User.me.tutorial = 0;
        var t = GameScene.Screen<Tutorial>();
        // Thirty empty step templates; only steps 0, 5 and 29 get step components.
        t.tutorialSteps = Enumerable.Range(0, 30).Select(i => GameScene.Child(GameScene.Prefabs, "Step" + i)).ToArray();
        GameScene.Wire(t.tutorialSteps[0].AddComponent<tutorial1>());
        GameScene.Wire(t.tutorialSteps[29].AddComponent<tutorial27>());
        var custom = t.tutorialSteps[5].AddComponent<tutorialCustom>();
        GameScene.Wire(custom);
        custom.reply = 5;

        UI.updateHeader();   // money above 50000 starts the tutorial
        Host.Frame();
        var step = t.parent.GetComponentInChildren<tutorial1>();
        Assert.Equal(labels.tutorial[0], step.dialog.text);
        // Four clicks finish step 0, move lastIndex to 1, and put the Step1 clone last under the
        // tutorial parent.
        step.click();
        Assert.Equal("You just created the company \nNorthwind Haulage", step.dialog.text);
        step.click(); step.click(); step.click();
        Host.Frame();
        Assert.Equal(1, Tutorial.lastIndex);
        Assert.Equal("Step1(Clone)", t.parent.GetChild(t.parent.childCount - 1).name);

        // With lastIndex at 4, the check shows step 5, the custom step, with labels.tutorial[5].
        Tutorial.lastIndex = 4;
        t.tutorialCheck();
        Host.Frame();
        Assert.Equal(labels.tutorial[5], t.parent.GetComponentInChildren<tutorialCustom>().dialog.text);

        int trucks = User.trucks.Count;
        // Index 27 grants the bonus truck: one more truck locally, with the same id as the
        // server's last truck, and bonus_truck set to 1.
        Tutorial.lastIndex = 27;
        t.tutorialCheck();   // step 28 asks for the bonus truck
        Assert.True(GameScene.Shown("InfoPopup", "You received a Hauler 400 as a gift"));
        Assert.Equal(trucks + 1, User.trucks.Count);
        Assert.Equal((int)Me["company"]["trucks_list"].Last()["id"], User.trucks.Last().id);
        Assert.Equal(1, (int)Me["bonus_truck"]);
        // The next check shows the final step; four clicks end the tutorial, set tutorial to 1 and
        // remove the step.
        t.tutorialCheck();
        Host.Frame();
        var end = t.parent.GetComponentInChildren<tutorial27>();
        Assert.Equal(labels.tutorial[22], end.dialog.text);
        for (int i = 0; i < 4; i++) end.click();
        Host.Frame();
        Assert.Equal(1, User.me.tutorial);
        Assert.True(end == null);
    }

    [Fact]
    public void ReleaseCountdown()
    {
        Header();
        var r = GameScene.Screen<releasePanel>();
        // 90061 s = 86400 + 3600 + 60 + 1, shown as 1 day and 01:01:01; one second later the
        // seconds read 00.
        r.openPanel(90061);
        Host.Frame();
        Assert.Equal("We will start after", r.message.text);
        Assert.Equal("1 - 01:01 :01", r.time.text);
        Host.Run(1);
        Assert.Equal("1 - 01:01 :00", r.time.text);
        r.closePanel();
        Host.Run(0.3f);
        Assert.False(r.panel.gameObject.activeSelf);
    }

    [Fact]
    public void RedeemCountdown()
    {
        Header();
        var r = GameScene.Screen<timeToRedeem>();
        Host.Frame();
        var now = DateTimeOffset.FromUnixTimeSeconds(_GLOBAL.getTime()).ToLocalTime().TimeOfDay;
        // Seconds to the next 6-hour boundary of local time; for example, 10:00:00 is 36000 s,
        // 36000 % 21600 = 14400, leaving 7200 s, shown as 02:00:00.
        var left = TimeSpan.FromSeconds(21600 - (int)now.TotalSeconds % 21600);
        Assert.Equal(labels.more_available_after + left.ToString(@"hh\:mm\:ss"), r.label.text);
    }

    [Fact]
    public void UIRatioFit()
    {
        Header();
        var ui = GameScene.Screen<UI>(false);
        var hide = GameScene.Child(GameScene.Canvas, "TopHideFor4x3");
        var pan = GameScene.Screen<PanAndZoom>();
        // At 4:3 the UI switches to a 1920x1700 reference, destroys TopHideFor4x3 and disables pan
        // and zoom. Once the 1920x1080 size is restored, Start returns to 1920x1280.
        Screen.width = 1024; Screen.height = 768;
        try { ui.gameObject.SetActive(true); Host.Frame(); }
        finally { Screen.width = 1920; Screen.height = 1080; }
        Assert.Equal(new Vector2(1920, 1700), ui.canvas.referenceResolution);
        Assert.True(hide == null);
        Assert.False(pan.enabled);
        ui.Start();
        Assert.Equal(new Vector2(1920, 1280), ui.canvas.referenceResolution);
    }

    [Fact]
    public void FirstEntryPrompt()
    {
        Header();
        var map = GameScene.Screen<langCompanyMap>();
        // After updateCompany the User component's object is gone, and the map shows headquarters
        // level 2 of 5.
        var u = GameScene.Screen<User>();
        User.updateCompany();
        Host.Frame();
        Assert.Equal(User.me.company, User.company);
        Assert.Equal(labels.level + ": 2/5", map.headqarterLevel.text);
        Assert.True(u == null);

        // With an empty company location, updateCompany opens the new company popup instead.
        User.me.company.location.Clear();
        u = GameScene.Screen<User>();
        User.updateCompany();
        Host.Frame();
        Assert.NotNull(GameObject.Find("newCompanyPopup(Clone)"));
    }

    [Fact]
    public void UIPlumbing()
    {
        var h = Header();
        // The sidebar fades fully in within 0.2 s and is deactivated within 0.3 s of closing.
        h.toggleSideBar();
        Host.Run(0.2f);
        Assert.True(h.sidebar.gameObject.activeSelf);
        Assert.Equal(1f, h.sidebar.alpha);
        h.pressCloseSideBar();
        Host.Run(0.3f);
        Assert.False(h.sidebar.gameObject.activeSelf);

        // A saved volume of 0 mutes the AudioListener; after the 2 s animation the background is
        // hidden and the logo sits above centre.
        PlayerPrefs.SetInt("soundVolume", 0);
        var logo = GameScene.Screen<first_logo_animation>();
        logo.time = 2;
        Host.Run(2.5f);
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(logo.bg.gameObject.activeSelf);
        Assert.True(logo.logo.localPosition.y > 0);

        // Selection needs an EventSystem; Tab moves the selection from A to its selectOnDown
        // target B and focuses it.
        GameScene.Child(GameScene.Canvas, "Events").AddComponent<EventSystem>();
        var a = GameScene.Child(GameScene.Canvas, "A").AddComponent<InputField>();
        var b = GameScene.Child(GameScene.Canvas, "B").AddComponent<InputField>();
        a.selectOnDown = b;
        GameScene.Screen<InputFieldHandler>();
        Host.Frame();
        a.Select();
        Input.keysDown.Add(KeyCode.Tab);
        Host.Frame();
        Assert.Equal(b.gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.True(b.isFocused);
    }

    [Fact]
    public void SecondToastKeepsItsTime()
    {
        Header();
        // The first toast runs from 0 to 3 s and the second from 2 to 5 s. At 4 s the popup shows
        // the second, and by 5.7 s no success popup remains.
        _GLOBAL.message.printSuccess("first", 3);
        Host.Run(2);
        _GLOBAL.message.printSuccess("second", 3);
        Host.Run(2);
        Assert.Equal("second", GameScene.Toast("SuccessPopup"));
        Host.Run(1.7f);
        Assert.Null(GameScene.Toast("SuccessPopup"));
    }
}
