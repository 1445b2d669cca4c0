/*
 * Checks the building screens: the level and upgrade view of each building type, spending clocks,
 * upgrading and skipping the wait, and the headquarter level a building needs first. It also
 * covers the tabbed screens of six buildings and the accountancy's tax, money history and
 * notifications. Enter sets up a logged-in English scene with the header and one screen, activated
 * after its prefabs are given; Tabs builds on it and adds each tab component of a screen by
 * reflection. F, Txt and On read public fields by name, so one assertion serves screen types that
 * share no declared fields. Results are checked on the client's User data and in the world record
 * read through Me and Built.
 */
using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuildingsTests
{
    /// <summary>
    /// The first account in the world, taken to be the logged-in one.
    /// </summary>
    static JObject Me { get { return (JObject)Server.World["users"][0]; } }
    /// <summary>
    /// The first building of this type at the company's first location; First throws if there is
    /// none.
    /// </summary>
    static JToken Built(int type) { return Me["company"]["location"][0]["buildings"].First(b => (int)b["building_type"] == type); }
    /// <summary>
    /// GetField gives null for a missing or non-public name, so a misspelt field fails the test
    /// with a null reference.
    /// </summary>
    static object F(object o, string name) { return o.GetType().GetField(name).GetValue(o); }
    static string Txt(object o, string name) { return ((Text)F(o, name)).text; }
    static bool On(object o, string name) { return ((GameObject)F(o, name)).activeSelf; }

    /// <summary>Logged in, in English, with the header, the shared building poster and the given screen (its prefabs given by `set`), started.</summary>
    static T Enter<T>(Action<T> set = null) where T : MonoBehaviour
    {
        Harness.StartLoggedIn();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        GameScene.Wire(GameScene.Canvas.AddComponent<companiesSprites>());
        GameScene.Header();
        new GameObject("building").AddComponent<building>();
        // Created inactive, so set can give the prefabs before activation; the frame after
        // activation lets the screen start.
        var s = GameScene.Screen<T>(false);
        set?.Invoke(s);
        s.gameObject.SetActive(true);
        Host.Frame();
        return s;
    }

    /// <summary>A tabbed building screen (after Enter): each tab screen on an object of its own under it, those named in `own` on
    /// the screen's object itself; `set` gives the prefabs as the editor would; then its Start opens tab 1.</summary>
    static T Tabs<T>(Action<T> set, params string[] own) where T : MonoBehaviour
    {
        // Enter is called for its setup; the Tutorial screen itself plays no part.
        Enter<Tutorial>();
        var t = GameScene.Screen<T>(false);
        // Every public field of T whose type is a MonoBehaviour gets a new component of that type.
        // It goes on a child named after the field or, for names in own, on t itself. It is wired
        // and assigned before set runs, so set can reach t.trucks and the like.
        foreach (var f in typeof(T).GetFields().Where(f => typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)))
        {
            var c = (MonoBehaviour)(own.Contains(f.Name) ? t.gameObject : GameScene.Child(t.gameObject, f.Name)).AddComponent(f.FieldType);
            GameScene.Wire(c);
            f.SetValue(t, c);
        }
        set(t);
        t.gameObject.SetActive(true);
        Host.Frame();
        return t;
    }

    /// <summary>Tab n's marker is on and its panel is the only one shown (none for a tab without panel).</summary>
    static void Panel(MonoBehaviour t, int n)
    {
        Assert.True(On(t, "tab" + n + "_active"));
        // Only the TAB fields the screen has are checked: for n = 2 on a screen with TAB1 to TAB5,
        // TAB2 must be shown and the other four hidden. The tab marker field must exist, or F
        // fails.
        for (int i = 1; i <= 5; i++)
            if (t.GetType().GetField("TAB" + i) != null) Assert.Equal(i == n, On(t, "TAB" + i));
    }

    static int Count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

    /// <summary>Fills a building's points on both sides, as clocks spent earlier would.</summary>
    static void Full(int type)
    {
        // Both the world and the client copy are filled, so the screen and the server agree that
        // the level is full.
        Built(type)["current_points"] = Built(type)["next_level_points"];
        var b = User.building.Find(x => x.building_type == type);
        b.current_points = b.next_level_points;
    }

    [Fact]
    public void ShowLevel()
    {
        Enter<Tutorial>();
        // The building type id, the first screen's type and the level table, for each building
        // checked.
        var screens = new (int type, Type t, int[] table)[] { (1, typeof(headquarter_first), _ENV.headquarter_levels), (2, typeof(garage_first), _ENV.garage_levels),
            (3, typeof(dispatcher_first), _ENV.dispatcher_levels), (5, typeof(service_first), _ENV.service_levels), (6, typeof(gas_station_first), _ENV.gas_levels),
            (7, typeof(partnership_first), _ENV.part_levels), (8, typeof(warehouse_first), _ENV.warehouse_levels),
            (9, typeof(accountancy_first), _ENV.accountancy_levels), (10, typeof(coffee_shop_first), _ENV.coffee_levels) };
        foreach (var (type, t, table) in screens)
        {
            // Screen<T>(true) is generic, so reflection calls it for each screen type.
            var s = (MonoBehaviour)typeof(GameScene).GetMethod("Screen").MakeGenericMethod(t).Invoke(null, new object[] { true });
            Host.Frame();
            var b = User.building.Find(x => x.building_type == type);
            var next = _ENV.buildings.buildings.Find(x => x.type == type).upgrades.Find(u => u.level == b.level + 1);
            Assert.Equal(b.current_points + " / " + b.next_level_points, Txt(s, "clockPoints"));
            Assert.Equal(next.money.ToString("N0"), Txt(s, "upgradeCost"));
            // The percentage is points over the next level's points, rounded: 3 of 20 gives 100 /
            // 20 * 3 = 15, shown as "15 %".
            Assert.Equal(Mathf.RoundToInt(100f / b.next_level_points * b.current_points) + " %", Txt(s, "percentProgress"));
            Assert.Equal(b.level, ((Image[])F(s, "levelImg")).Count(i => i.color == Color.green));
            // Commas are stripped on both sides, so the check holds whatever digit grouping the
            // stats text uses.
            Assert.Contains(table[b.level].ToString("N0").Replace(",", ""), Txt(s, "stats_list").Replace(",", ""));
            Assert.True(On(s, "upgradeProgress"));
        }
        var last = GameObject.FindObjectOfType<coffee_shop_first>();
        // With one clock left and a bit over a second run, the big add-one clock shows and
        // add-more is hidden.
        User.me.clock = 1;
        Host.Run(1.1f);
        Assert.True(last.add1ClockBig.activeSelf && !last.addMoreClockSmall.activeSelf);
    }

    [Fact]
    public void SpendClocks()
    {
        var s = Enter<headquarter_first>();
        // The account starts with 6 clocks and the headquarter at 2 of 20 points. One clock brings
        // it to 3 / 20 and leaves 5 clocks; the other 5 then bring 8 / 20 and leave 0.
        Assert.True(s.add1ClockSmall.activeSelf && s.addMoreClockSmall.activeSelf);
        Assert.Equal("6", s.addMoreClocksText.text);
        s.addOneClock();
        s.addOneClock();   // the first request still runs: nothing sent
        Assert.True(Host.RunUntil(() => s.clockPoints.text == "3 / 20"));
        Assert.Equal(5, User.me.clock);
        s.addMoreClocks();
        Assert.True(Host.RunUntil(() => s.clockPoints.text == "8 / 20"));
        Assert.Equal(0, User.me.clock);
        Assert.Equal(0, (int)Me["clock"]);
        Assert.Equal(8, (int)Built(1)["current_points"]);
        // With no clocks left, only the inactive big clock shows.
        Assert.True(s.inactiveClockBig.activeSelf);
        Assert.False(s.add1ClockSmall.activeSelf || s.add1ClockBig.activeSelf || s.addMoreClockSmall.activeSelf);

        GameScene.Opener(GameScene.Popup("ClockPointsPanel")).name = "HeaderClocksBG";
        s.openBuyClockpoints();
        Assert.NotNull(GameObject.Find("ClockPointsPanel(Clone)"));
    }

    [Fact]
    public void Upgrade()
    {
        var s = Enter<headquarter_first>();
        // The button stays hidden until the points are full; Start is called again so the screen
        // reads the filled points.
        Assert.False(s.upgradeButton.activeSelf);
        Full(1);
        s.Start();
        Assert.True(s.upgradeButton.activeSelf && s.inactiveClockBig.activeSelf);
        s.upgradeBuilding();
        Assert.True(Host.RunUntil(() => s.upgradeWaiting.activeSelf));
        Assert.Equal("Upgrade started", GameScene.Toast("SuccessPopup"));
        // The upgrade costs 180,000 of the 250,000 money, leaving 70,000 on both sides, and the
        // world's working_level becomes 3.
        Assert.Equal(250000 - 180000, User.company.money);
        Assert.Equal(70000, (int)Me["company"]["money"]);
        Assert.Equal(3, (int)Built(1)["working_level"]);
        Host.Run(1.1f);
        // After a second, the countdown shows the time left until working_finish in the global
        // format.
        Assert.Equal(_GLOBAL.getTimeFormat(_GLOBAL.intToTime((int)Built(1)["working_finish"])), s.waitingTimeText.text);

        // once the wait is over the countdown stops, so a tab opened afterwards stays open
        User.building.Find(b => b.building_type == 1).working_finish = _GLOBAL.getTime() + 1;
        // working_finish is set one second ahead before Start runs again, so the wait is over
        // within the first 2.1 seconds.
        s.Start();
        Host.Run(2.1f);
        s.tab1.SetActive(false);
        s.tab2.SetActive(true);
        Host.Run(2.1f);
        Assert.True(s.tab2.activeSelf);
    }

    [Fact]
    public void UpgradeMandatoryWarning()
    {
        var s = Enter<garage_first>();
        // The headquarter is set back to level 1 on both sides, below the level 2 that the garage
        // upgrade needs.
        Built(1)["level"] = User.building.Find(b => b.building_type == 1).level = 1;
        Full(2);
        s.Start();
        Assert.True(s.upgradeButton.activeSelf);
        Assert.True(s.warningLevelUpgradeButton.gameObject.activeSelf);
        Assert.Equal(labels.upgrade_building_mandatory.Replace("%building%", "Headquarter").Replace("%level%", "2"), s.warningLevelUpgradeButton.text);
        // The button shows but is grey, with the label's %building% and %level% filled in as
        // Headquarter and 2.
        Assert.Equal(Color.gray, s.upgradeButtonImg.color);
        s.upgradeBuilding();
        Assert.True(GameScene.Shown("WarningPopup", "Building type 1 must reach level 2 first"));
        // The refusal shows the warning and leaves the world's money at 250,000.
        Assert.Equal(250000, (int)Me["company"]["money"]);

        // Accountancy at level 2 also needs headquarter level 2, so its screen shows the same grey
        // warning.
        User.building.Find(b => b.building_type == 9).level = 2;
        var a = GameScene.Screen<accountancy_first>();
        Host.Frame();
        Assert.Equal(s.warningLevelUpgradeButton.text, a.warningLevelUpgradeButton.text);
        Assert.Equal(Color.gray, a.upgradeButtonImg.color);
    }

    [Fact]
    public void SkipUpgradeWait()
    {
        var s = Enter<headquarter_first>();
        Full(1);
        s.Start();
        s.upgradeBuilding();
        Assert.True(Host.RunUntil(() => s.upgradeWaiting.activeSelf));
        // A minute passes on the host before the skip is asked; the dialog names a price of 3 VTP.
        Host.Run(60);
        s.skipTimeAsk();
        Assert.Equal(labels.pay_diamonds_speed_up_ask.Replace("%vtp%", "3"), GameObject.Find("DialogPopupMessage").GetComponent<Text>().text);
        GameScene.Press("OKGeneralDialogPopup");
        // Paying leaves 297 diamonds and ends the wait. Three level marks turn green, and the
        // stats start with the driver count from headquarter_levels[2].
        Assert.True(Host.RunUntil(() => User.me.diamonds == 297));
        Assert.False(s.upgradeWaiting.activeSelf);
        Assert.Equal(3, s.levelImg.Count(i => i.color == Color.green));
        Assert.StartsWith(_ENV.headquarter_levels[2] + " " + labels.drivers + "\n", s.stats_list.text);
        Assert.Equal(3, (int)Built(1)["level"]);
        Assert.Equal(297, (int)Me["diamonds"]);
    }

    [Fact]
    public void ServiceTabs()
    {
        // The prefabs the editor would give; the mechanics screen also gets a wired
        // service_mechanics_upgrades.
        var s = Tabs<service>(t =>
        {
            t.trucks.eachTruckPrefab = GameScene.Prefab<eachOwnServiceTruck>();
            t.mechanics.eachMechanic = GameScene.Prefab<eachHiredMechanic>();
            GameScene.Wire(t.mechanics.gameObject.AddComponent<service_mechanics_upgrades>());
            t.hireMechanics.eachMechanic = GameScene.Prefab<eachHireMechanic>();
        });
        Panel(s, 1);
        Assert.Equal("0 / 10", s.first.clockPoints.text);
        s.openTab2();
        Panel(s, 2);
        Assert.True(s.trucks.list_subtab.activeSelf);
        s.openTab3();
        Panel(s, 3);
        Assert.Equal(User.mechanics.Count, Count<eachHiredMechanic>());
        s.openTab4();
        Panel(s, 4);
        Assert.True(Host.RunUntil(() => Count<eachHireMechanic>() > 0));
        s.openTab5();
        Panel(s, 5);
        Host.Frame();
        // A frame after opening tab 5, no mechanic rows of either kind remain.
        Assert.Equal(0, Count<eachHiredMechanic>() + Count<eachHireMechanic>());
    }

    [Fact]
    public void WarehouseTabs()
    {
        var w = Tabs<warehouse>(t =>
        {
            t.storage.cargoPrefab = GameScene.Prefab<eachWarehouseStorage>();
            // The supplier reuses the companiesSprites that Enter put on the canvas.
            t.supplier.companiesSprites = GameObject.FindObjectOfType<companiesSprites>();
            t.supplier.companyPrefab = GameScene.Prefab<eachCompanySupplier>();
        });
        Panel(w, 1);
        Assert.Equal("0 / 10", w.first.clockPoints.text);
        w.openTab2();
        Panel(w, 2);
        Assert.True(Host.RunUntil(() => Count<eachWarehouseStorage>() > 0));
        w.openTab3();
        Panel(w, 3);
        Assert.True(Host.RunUntil(() => Count<eachCompanySupplier>() > 0));
        // Opening tab 3 leaves no storage rows.
        Assert.Equal(0, Count<eachWarehouseStorage>());
        w.openTab4();
        Panel(w, 4);
    }

    [Fact]
    public void PartnershipTabs()
    {
        // first and status go on the partnership object itself, and the other tabs go on children.
        var p = Tabs<partnership>(t => { }, "first", "status");
        Panel(p, 1);
        Assert.Equal("0 / 10", p.first.clockPoints.text);
        Assert.True(p.status.taps.activeSelf);
        p.openTab2();
        Panel(p, 2);
        Assert.True(p.seasson.spinner.activeSelf);
        p.openTab3();
        Panel(p, 3);
        Assert.True(p.members.members_list.activeSelf);
        p.openTab4();
        Panel(p, 4);
        Assert.True(p.wildcards.spinner.activeSelf);
        p.openTab5();
        Panel(p, 5);
        Assert.True(p.settings.spinner.activeSelf);
    }

    [Fact]
    public void GasStationTabs()
    {
        var g = Tabs<gas_station>(t =>
        {
            t.trucks.eachTruckPrefab = GameScene.Prefab<eachOwnGasStationTruck>();
            // Each tank dropdown on the truck prefab gets five empty options.
            t.trucks.eachTruckPrefab.GetComponent<eachOwnGasStationTruck>().tanks.options = Enumerable.Range(1, 5).Select(i => new Dropdown.OptionData()).ToList();
        });
        Panel(g, 1);
        Assert.Equal("0 / 10", g.first.clockPoints.text);
        g.openTab2();
        Panel(g, 2);
        Assert.True(g.tanks.tank1.activeSelf && !g.tanks.tank2.activeSelf);
        g.openTab3();
        Panel(g, 3);
        Assert.True(Count<eachOwnGasStationTruck>() > 0);
        g.openTab4();
        Panel(g, 4);
        g.openTab5();
        Panel(g, 5);
        Host.Frame();
        Assert.Equal(0, Count<eachOwnGasStationTruck>());
    }

    [Fact]
    public void CoffeeHouseTabs()
    {
        var c = Tabs<coffee_shop>(t =>
        {
            t.table.friendPrefab = GameScene.Prefab<eachFriend>();
            // The table gets one seat: a child with a CanvasGroup and a wired eachSeat.
            var seat = GameScene.Child(t.table.gameObject, "Seat");
            seat.AddComponent<CanvasGroup>();
            t.table.seats = new[] { seat.AddComponent<eachSeat>() };
            GameScene.Wire(t.table.seats[0]);
        });
        Panel(c, 1);
        // Tab 3 stays marked inactive while tab 1 or tab 2 is shown.
        Assert.True(c.tab3_inactive.activeSelf);
        Assert.Equal("0 / 10", c.first.clockPoints.text);
        Assert.True(Host.RunUntil(() => !c.table.spinner.activeSelf));   // the table lists itself at start
        c.openTab2();
        Panel(c, 2);
        Assert.True(c.tab3_inactive.activeSelf);
        Assert.True(c.table.spinner.activeSelf);
        Assert.True(Host.RunUntil(() => !c.table.spinner.activeSelf));
        for (int i = 3; i <= 5; i++)
        {
            // Tabs 3 to 5 are opened by their method names through reflection.
            typeof(coffee_shop).GetMethod("openTab" + i).Invoke(c, null);
            Panel(c, i);
        }
    }

    [Fact]
    public void DispatcherTabs()
    {
        var d = Tabs<dispatcher>(t =>
        {
            t.active_trucks.eachTruckPrefab = GameScene.Prefab<eachOwnDispatcher>();
            t.premium.eachTruckPrefab = GameScene.Prefab<eachPremiumDispatcher>();
            t.name = "Dispatcher";
        });
        var map = GameScene.Screen<dispatcher_map>();
        map.eachTruckPrefab = GameScene.Prefab<eachOwnMapDispatcher>();
        // The map screen gets an OnlineMaps component on its world map before any tab is opened.
        map.worldMap.AddComponent<OnlineMaps>();
        Panel(d, 1);
        Assert.Equal("0 / 20", d.first.clockPoints.text);
        d.openTab2();
        Panel(d, 2);
        Assert.True(d.freeArrows.activeSelf);
        Assert.True(Count<eachOwnDispatcher>() > 0);
        d.openTab3();
        Panel(d, 3);
        Host.Frame();
        Assert.Equal(0, Count<eachOwnDispatcher>());
        Assert.True(Count<eachPremiumDispatcher>() > 0);
        d.openTab5();
        Panel(d, 5);
        // Tab 4 is opened last: it hides the dispatcher screen and shows the map's uiMap, so Panel
        // is not checked for it.
        d.openTab4();
        Assert.False(d.gameObject.activeSelf);
        Assert.True(map.uiMap.activeSelf);
    }

    [Fact]
    public void WeeklyTax()
    {
        var t = Enter<accountancy_tax>();
        t.getTax();
        Assert.True(Host.RunUntil(() => t.root.activeSelf));
        // A tax of 15,000 is due in 4 days. Paying takes the money from 250,000 to 235,000 on both
        // sides and moves the next tax to 7 days; postponing moves it to 8 days and costs nothing.
        Assert.Equal("4 " + labels.days, t.next_tax.text);
        Assert.Equal("15,000 " + labels.currency, t.tax_amount.text);
        Assert.Equal(250000, User.company.money);
        t.payTax();
        Assert.True(Host.RunUntil(() => t.buttons.activeSelf));
        Assert.Equal("7 " + labels.days, t.next_tax.text);
        Assert.Equal(235000, User.company.money);
        Assert.Equal(235000, (int)Me["company"]["money"]);
        t.postponeTax();
        Assert.True(Host.RunUntil(() => t.buttons.activeSelf));
        Assert.Equal("8 " + labels.days, t.next_tax.text);
        Assert.Equal(235000, User.company.money);
    }

    [Fact]
    public void MoneyTransactions()
    {
        var m = Enter<getMoneyTransactions>(s => s.eachTransaction = GameScene.Prefab<eachTransaction>());
        Assert.True(Host.RunUntil(() => Count<eachTransaction>() == 1));
        var row = GameObject.FindObjectOfType<eachTransaction>();
        // One transaction: 262,000 before, minus a 12,000 repair, gives 250,000 after. The
        // negative amount is shown in red, and the spinner ends hidden.
        Assert.Equal(new[] { "Truck repair", "2 " + labels.hours, labels.before + "\n262,000 " + labels.currency, "-12,000 " + labels.currency,
            labels.after + "\n250,000 " + labels.currency }, new[] { row.reason, row.date, row.before, row.actual, row.after }.Select(x => x.text));
        Assert.Equal(Color.red, row.actual.color);
        Assert.False(m.spinner.activeSelf);
    }

    [Fact]
    public void Notifications()
    {
        Enter<getNotifications>(s =>
        {
            s.eachNotification = GameScene.Prefab<eachNotification>();
            // The header's alert is switched on before the screen starts, so the test can see the
            // listing switch it off.
            GameObject.FindObjectOfType<HeaderUI>().notifsAlert.SetActive(true);
        });
        Assert.True(Host.RunUntil(() => Count<eachNotification>() == 1));
        var row = GameObject.FindObjectOfType<eachNotification>();
        Assert.Equal(new[] { "Truck B-NW 103 left Berlin", labels.one_hour }, new[] { row.text.text, row.date.text });
        Assert.Equal(new Color(0.8f, 0f, 0f, 0.6f), row.background.color);
        Assert.False(GameObject.FindObjectOfType<HeaderUI>().notifsAlert.activeSelf);
        // Listing marks the world's notification as read.
        Assert.Equal(1, (int)Server.World["notifications"][0]["read"]);
    }
}
