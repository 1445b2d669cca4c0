/*
 * Drives the dispatcher screens of a logged-in game. Dispatcher builds the popup, its tabs, the
 * world map and the unload panel. Each test then calls row or screen actions and waits with
 * Host.RunUntil for the request to finish. Most checks compare the client copy of a truck (Truck)
 * with the server copy in Server.World (WorldTruck), so both sides of each change are seen. The
 * premium tests pick trucks into the static eachPremiumDispatcher.trucks_selected list and run
 * bulk actions, which refuse with a warning toast for a truck in the wrong state.
 */
using System.Linq;
using GameServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DispatchTests
{
    dispatcher_active_trucks active;
    dispatcher_first first;
    WorldMap world;
    InitMap map;
    unload unloader;
    GameObject background;

    /// <summary>Logged in, the dispatcher popup open (its backgrounds are what the map hides) with its tabs, the world map and the unload panel.</summary>
    void Dispatcher()
    {
        Harness.StartLoggedIn();
        // English labels are applied so screen text matches the labels values the assertions
        // compare with.
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        GameScene.Opener(GameScene.Popup("Dispatcher")).OpenPopup();
        GameScene.Screen<Tutorial>();
        first = GameScene.Screen<dispatcher_first>();
        active = GameScene.Screen<dispatcher_active_trucks>();
        active.eachTruckPrefab = GameScene.Prefab<eachOwnDispatcher>();
        // The transports list lives in its own popup, reached through the opener that load buttons
        // use; its offer prefab is set so cards can be built.
        var list = GameScene.Popup("TransportsPopup").AddComponent<transports_list>();
        GameScene.Wire(list);
        list.eachTransport = GameScene.Prefab<eachRegularTransport>();
        active.transportsPopup = GameScene.Opener(list.gameObject);
        map = GameScene.Screen<InitMap>();
        map.enabled = false;   // its Start (init(1)) would open the map at once
        map.uiMap.SetActive(false);
        // These components give the marker and drawing managers the instances that the map tests
        // read through their static instance fields.
        map.worldMap.AddComponent<OnlineMaps>(); map.worldMap.AddComponent<OnlineMapsMarkerManager>(); map.worldMap.AddComponent<OnlineMapsDrawingElementManager>();
        map.worldMap.SetActive(false);
        // A reference is kept so WorldMapShowsCities can check the background while the map has it
        // hidden.
        background = GameObject.Find("PopupBackground");
        world = GameScene.Screen<WorldMap>();
        world.mapLogic = map;
        // selectedCity is static, so it is reset here; otherwise a previous test's choice would
        // carry over.
        WorldMap.selectedCity = 0;
        unloader = GameScene.Screen<unload>();
        // One frame lets the newly added components start before any test acts.
        Host.Frame();
    }

    /// <summary>
    /// Client-side truck by id, or null when absent.
    /// </summary>
    static Store.UserTruck Truck(int id) { return User.trucks.Find(t => t.id == id); }
    /// <summary>
    /// Server-side copy of the truck from the first user in Server.World; First throws if the id is
    /// missing.
    /// </summary>
    static JToken WorldTruck(int id) { return Server.World["users"][0]["company"]["trucks_list"].First(t => (int)t["id"] == id); }
    /// <summary>
    /// Rows are looked up by the name ActiveTruck plus the truck id.
    /// </summary>
    static T Row<T>(int id) where T : Component { return GameObject.Find("ActiveTruck" + id).GetComponent<T>(); }
    /// <summary>
    /// Returns null rather than a text when no object of that name is found; callers pass
    /// DialogPopupMessage for the body.
    /// </summary>
    static string Dialog(string text = "DialogPopupTitle") { return GameObject.Find(text)?.GetComponent<Text>().text; }

    static void Confirm()
    {
        // The dialog is found before OK is pressed and destroyed after, so a later Dialog or
        // Confirm call never reads this stale popup.
        var dialog = GameObject.Find("GeneralDialogPopup(Clone)");
        GameScene.Press("OKGeneralDialogPopup");
        Object.Destroy(dialog);
    }

    /// <summary>n more long-haul trucks with a driver and a plate, in the player's list only (for paging).</summary>
    static void MoreTrucks(int n)
    {
        for (int i = 0; i < n; i++)
        {
            // A JSON round trip gives each copy its own object, so changing one copy's fields
            // leaves truck 1 and the others untouched; ids start at 100.
            var t = JsonConvert.DeserializeObject<Store.UserTruck>(JsonConvert.SerializeObject(Truck(1)));
            t.id = 100 + i;
            User.trucks.Add(t);
        }
    }

    eachOwnDispatcher OwnRow(int id)
    {
        // Reopening the tab rebuilds the rows, so the returned row reflects any field changed just
        // before.
        active.openTrucksTab();
        return Row<eachOwnDispatcher>(id);
    }

    [Fact]
    public void ActiveTrucks()
    {
        Dispatcher();
        MoreTrucks(7);
        // Truck 100 gets for_city and is expected after all the others, at the end of page two.
        Truck(100).for_city = 1;
        active.openTrucksTab();
        string Names() { return string.Join(",", Enumerable.Range(0, active.parent.childCount).Select(i => active.parent.GetChild(i).name)); }
        // Ten rows fit on a page: the five fixture trucks, then copies 101 to 105; 106 and 100 go
        // to page two.
        Assert.Equal("ActiveTruck1,ActiveTruck2,ActiveTruck3,ActiveTruck60,ActiveTruck61,ActiveTruck101,ActiveTruck102,ActiveTruck103,ActiveTruck104,ActiveTruck105", Names());
        Assert.True(active.nextPage.activeSelf);
        Assert.False(active.prevPage.activeSelf);
        active.next();
        Host.Frame();
        Assert.Equal("ActiveTruck106,ActiveTruck100", Names());
        Assert.True(active.prevPage.activeSelf);
        Assert.False(active.no_trucks.activeSelf);
        // With no first driver on any truck, the list is empty and the no_trucks notice appears.
        User.trucks.ForEach(t => t.driver1 = 0);
        active.openTrucksTab();
        Assert.True(active.no_trucks.activeSelf);
    }

    [Fact]
    public void TruckRow()
    {
        Dispatcher();
        var r = OwnRow(3);
        Assert.Equal("B-NW 103", r.truckPlate.text);
        Assert.Equal("Frozen food", r.cargo.text);
        Assert.Equal("80", r.speedInfo.text);
        Assert.Equal(500.ToString("N0"), r.fuelInfo.text);
        Assert.Equal("Berlin\nGermany", r.fromCity.text);
        Assert.Equal("Paris\nFrance", r.toCity.text);
        Assert.Equal(600.ToString("N2") + " km", r.distance.text);
        Assert.Equal("NORMAL DRIVING", r.drivingStyle.text);
        // The expected x is 9 + 490 − 490/1050 × 600 = 219: with 600 km still to go of 1050, the
        // marker sits 280 back from 499.
        Assert.Equal(9 + 490 - 490f / 1050 * 600, r.routeTruckPosition.transform.localPosition.x, 1);
        Assert.Equal(0.35f, r.driver1Fatigue.fillAmount, 2);
        Assert.True(r.driver2Go.activeSelf && r.drivingStyleButtons.activeSelf && r.drive_stop.activeSelf);
        Assert.False(r.drive_reverse.activeSelf || r.loadBtn.activeSelf || r.routeBtn.activeSelf);

        Truck(3).route_remaining = 300;
        // The test relies on lastUpdate being set one past the game time so the next frame redraws
        // the row with 300 km.
        updateDispatcher.lastUpdate = _GLOBAL.getTime() + 1;
        Host.Frame();
        Assert.Equal(300.ToString("N2") + " km", r.distance.text);

        // Truck 1 is idle without cargo and gets load, route and hometown buttons; truck 60 has
        // arrived and offers unload instead.
        var idle = Row<eachOwnDispatcher>(1);
        Assert.True(idle.loadBtn.activeSelf && idle.routeBtn.activeSelf && idle.hometownGo.activeSelf);
        Assert.False(idle.unloadBtn.activeSelf || idle.driver2Go.activeSelf);
        var arrived = Row<eachOwnDispatcher>(60);
        Assert.True(arrived.unloadBtn.activeSelf && arrived.unloadGo.activeSelf);
        Assert.False(arrived.loadBtn.activeSelf || arrived.routeBtn.activeSelf);
    }

    [Fact]
    public void EmergencyRepair()
    {
        Dispatcher();
        var r = OwnRow(2);
        // askForEmergencyRepair only shows a dialog; the request goes out when Confirm presses OK.
        r.askForEmergencyRepair();
        Assert.Equal(labels.emergency_service_title, Dialog());
        Confirm();
        Assert.True(Host.RunUntil(() => Truck(2).blocked_finish > 0));
        // After the repair the truck has no repairs left, every part's revision is 5, and its
        // control and block times match the server's.
        Assert.Equal("", Truck(2).repairs);
        Assert.Equal("engine=5|gearbox=5|brakes=5|tyres=5|suspension=5", Truck(2).revision);
        Assert.Equal((int)WorldTruck(2)["next_control"], Truck(2).next_control);
        Assert.Equal((int)WorldTruck(2)["blocked_finish"], Truck(2).blocked_finish);
        Assert.True(r.skipTimeButton.activeSelf);
        Assert.False(r.loadBtn.activeSelf);
    }

    [Fact]
    public void DrivingStyle()
    {
        Dispatcher();
        var r = OwnRow(61);
        // An empty tank with only 100 money makes the style change stop at a no_money_for_gas
        // dialog.
        Truck(61).fuel_left = 0;
        User.company.money = 100;
        r.changeDrivingStyle(3);
        Assert.Equal(labels.no_money_for_gas, Dialog("DialogPopupMessage"));
        // A frame later the server still holds style 2, so nothing was sent before OK.
        Host.Run(1);
        Assert.Equal(2, (int)WorldTruck(61)["driving_style"]);
        Confirm();
        Assert.True(Host.RunUntil(() => Truck(61).driving_style == 3));
        Assert.Equal("AGGRESSIVE DRIVING", r.drivingStyle.text);
        Assert.Equal(3, (int)WorldTruck(61)["driving_style"]);
    }

    [Fact]
    public void ReverseRoute()
    {
        Dispatcher();
        var r = OwnRow(61);
        Assert.True(r.drive_reverse.activeSelf);
        r.askForReverseRoute();
        Assert.Equal(labels.ask_return_route_title, Dialog());
        Confirm();
        // Reversing swaps the ends of the trip: truck 61 is expected back at city 1, heading to 2
        // with 200 km left, and shown as leaving from Berlin.
        Assert.True(Host.RunUntil(() => Truck(61).city == 1));
        Assert.Equal(2, Truck(61).route_destination);
        Assert.Equal(200, Truck(61).route_remaining);
        Assert.Equal("Berlin\nGermany", r.fromCity.text);
        Assert.Equal(new[] { 1, 2, 200 }, new[] { "city", "route_destination", "route_remaining" }.Select(f => (int)WorldTruck(61)[f]));
    }

    [Fact]
    public void SwapDrivers()
    {
        Dispatcher();
        // switchDrivers(0) swaps the seats: driver 3 moves to the second seat and driver 4 to the
        // first.
        OwnRow(3).switchDrivers(0);
        Assert.True(Host.RunUntil(() => Truck(3).driver1 == 4));
        Assert.Equal(3, Truck(3).driver2);
        Assert.Equal(4, (int)WorldTruck(3)["driver1"]);
    }

    [Fact]
    public void SkipBlock()
    {
        Dispatcher();
        var r = OwnRow(2);
        // emergencyRepair sends without a dialog, giving a block to skip.
        r.emergencyRepair();
        Assert.True(Host.RunUntil(() => Truck(2).blocked_finish > 0));
        r.skipTimeAsk();
        Assert.Equal(labels.are_you_hurry, Dialog());
        Confirm();
        Assert.True(Host.RunUntil(() => Truck(2).blocked_finish == 0));
        // Skipping costs diamonds: the count drops below 300 and matches the server's.
        Assert.Equal((int)Server.World["users"][0]["diamonds"], User.me.diamonds);
        Assert.True(User.me.diamonds < 300);
        Assert.Equal(0, (int)WorldTruck(2)["blocked_finish"]);
        Assert.False(r.skipTimeButton.activeSelf);
    }

    [Fact]
    public void OpenLoadUnloadRoute()
    {
        Dispatcher();
        // A control date in the past makes load stop at the expired revision dialog without
        // opening the transports popup.
        Truck(2).next_control = _GLOBAL.getTime() - 1;
        OwnRow(2).clickLoad();
        Assert.Equal(labels.expired_revision_title, Dialog());
        Assert.Null(GameObject.Find("TransportsPopup(Clone)"));

        Row<eachOwnDispatcher>(1).clickLoad();
        Assert.NotNull(GameObject.Find("TransportsPopup(Clone)"));
        // Loading stores the chosen truck in statics: its id as a string, its city and its
        // trailer.
        Assert.Equal(("1", 1, 1), (dispatcher_active_trucks.selectedTruckID, dispatcher_active_trucks.selectedCityID, dispatcher_active_trucks.selectedTrailer.id));
        Assert.False(first.root.activeSelf);

        Row<eachOwnDispatcher>(60).clickUnload();
        Assert.True(unloader.unloadPanel.activeSelf);
        // The unload panel shows the cargo name in capitals.
        Assert.Equal("MACHINE PARTS", unloader.cargo.text);

        Row<eachOwnDispatcher>(1).clickRoute();
        // Route opens the world map, which is ready once the three city markers exist.
        Assert.True(Host.RunUntil(() => OnlineMapsMarkerManager.instance.items.Count == 3));
        Assert.Equal("1", dispatcher_active_trucks.selectedTruckID);
    }

    [Fact]
    public void WorldMapShowsCities()
    {
        Dispatcher();
        // a refused distance request is sent again when the map reopens for the same city
        string token = User.me.RUNNING_TOKEN;
        User.me.RUNNING_TOKEN = "expired";
        world.openMap(1, "1");
        Assert.True(GameScene.Shown("WarningPopup", "Invalid session, please log in again"));
        User.me.RUNNING_TOKEN = token;
        world.openMap(1, "1");
        Assert.True(Host.RunUntil(() => OnlineMapsMarkerManager.instance.items.Count == 3));
        Assert.Equal(new[] { "Berlin", "Hamburg", "Munich" }, OnlineMapsMarkerManager.instance.items.Select(m => m.label));
        Assert.True(map.uiMap.activeSelf);
        // While the map is shown, the company map, the dispatcher screen and the popup background
        // are hidden.
        Assert.False(map.companyMap.activeSelf || first.gameObject.activeSelf || background.activeSelf);
        // Clicking the second marker, Hamburg, selects city 2 and draws a single blue line with
        // its 290 km distance.
        OnlineMapsMarkerManager.instance.items[1].Click();
        Host.Frame();
        Assert.Equal(2, WorldMap.selectedCity);
        Assert.Equal(Color.blue, ((OnlineMapsDrawingLine)OnlineMapsDrawingElementManager.instance.items.Single()).color);
        Assert.Equal(("Berlin, Germany", "Hamburg, Germany", "290 km"), (world.fromCity.text, world.toCity.text, world.distance.text));

        map.closeMap();
        // closeMap reverses each hide done on opening.
        Assert.False(map.uiMap.activeSelf || map.worldMap.activeSelf);
        Assert.True(map.companyMap.activeSelf && map.header.activeSelf && first.gameObject.activeSelf && background.activeSelf);
        // Reopening keeps city 2, since selectedCity is static and still holds the earlier click.
        world.openMap(1, "2");
        Assert.Equal(2, WorldMap.selectedCity);
        Assert.True(map.uiMap.activeSelf);
    }

    [Fact]
    public void StartRoute()
    {
        Dispatcher();
        world.openMap(1, "1");
        Assert.True(Host.RunUntil(() => OnlineMapsMarkerManager.instance.items.Count == 3));
        // The third marker is city 3; starting the route there sets destination 3 with a 585 km
        // distance, all of it still to drive.
        OnlineMapsMarkerManager.instance.items[2].Click();
        world.startRoute();
        Assert.True(Host.RunUntil(() => Truck(1).route_destination == 3));
        Assert.Equal((585, 585f), (Truck(1).route_distance, Truck(1).route_remaining));
        Assert.Equal(3, (int)WorldTruck(1)["route_destination"]);
        Assert.False(map.uiMap.activeSelf);
        // Once the route starts, the map closes and the dispatcher screen is back.
        Assert.True(first.root.activeSelf && first.gameObject.activeSelf);
    }

    [Fact]
    public void DispatcherMap()
    {
        Dispatcher();
        var m = GameScene.Screen<dispatcher_map>();
        m.eachTruckPrefab = GameScene.Prefab<eachOwnMapDispatcher>();
        m.worldMap = map.worldMap;
        // Two rows appear, for the trucks on a route; clearing the destinations of trucks 3 and 61
        // below empties the list.
        m.openMap();
        var rows = Object.FindObjectsOfType<eachOwnMapDispatcher>();
        Assert.Equal(new[] { "Frozen food", "" }, rows.Select(r => r.cargo.text));
        Assert.False(m.no_trucks.activeSelf || m.companyMap.activeSelf || GameObject.Find("Dispatcher(Clone)") != null);
        Assert.Equal(new Vector2(13.405f, 52.52f), map.worldMap.GetComponent<OnlineMaps>().position);
        // Selecting a row marks it and draws its route in green with one Truck marker, zoomed to
        // level 5.
        rows[0].click();
        Host.Frame();
        Assert.True(rows[0].selectedBG.activeSelf);
        Assert.Equal(Color.green, ((OnlineMapsDrawingLine)OnlineMapsDrawingElementManager.instance.items.Single()).color);
        Assert.Equal("Truck", OnlineMapsMarkerManager.instance.items.Single().label);
        Assert.Equal(5, map.worldMap.GetComponent<OnlineMaps>().zoom);

        // Closing destroys the map rows and brings back the company map and the dispatcher popup.
        m.closeMap();
        Host.Frame();
        Assert.Empty(Object.FindObjectsOfType<eachOwnMapDispatcher>());
        Assert.True(m.companyMap.activeSelf && GameObject.Find("Dispatcher(Clone)") != null);
        Truck(3).route_destination = Truck(61).route_destination = 0;
        m.openMap();
        Assert.True(m.no_trucks.activeSelf);
        Assert.Equal(labels.no_long_trucks_with_driver_in_route, m.no_trucks_text.text);
    }

    transports_list OpenTransports(int truck)
    {
        // Waits for a list closed by the previous call to be destroyed, so the lookup below cannot
        // find the old one.
        Host.RunUntil(() => Object.FindObjectOfType<transports_list>() == null);
        OwnRow(truck).clickLoad();
        transports_list list = null;
        // The offers are read only once the list exists and its spinner is gone.
        Assert.True(Host.RunUntil(() => (list = Object.FindObjectOfType<transports_list>()) != null && !list.spinner.activeSelf));
        return list;
    }

    static eachRegularTransport Offer(transports_list list, string cargo)
    {
        // Offers are found by cargo text; First throws if none matches.
        return list.parent.GetComponentsInChildren<eachRegularTransport>().First(o => o.cargo.text == cargo);
    }

    [Fact]
    public void TransportsList()
    {
        Dispatcher();
        var list = OpenTransports(1);
        var cards = list.parent.GetComponentsInChildren<eachRegularTransport>();
        Assert.Equal(new[] { "Glassware", "Rotor blade", "Fuel", "Machine parts", "Cars" }, cards.Select(c => c.cargo.text));
        var parts = Offer(list, "Machine parts");
        Assert.Equal(("200 / 400", "Paris\nFrance", "1050 km", "Expire in 10 hours"), (parts.supply.text, parts.destination.text, parts.distance.text, parts.expire.text));
        // A supply of 200 out of 400 fills half of the bar's 346 width, 173.
        Assert.Equal(346f / 400 * 200, parts.progressBar.sizeDelta.x, 1);
        Assert.True(parts.loadButton.activeSelf && parts.tone.activeSelf);
        Assert.False(parts.cannotLoad.activeSelf || parts.incompatibleDistribution.gameObject.activeSelf);
        Assert.True(Offer(list, "Fuel").cannotLoad.activeSelf);
        Assert.Equal(labels.incompatible_distribution, Offer(list, "Cars").incompatibleDistribution.text);
        Assert.Equal("Expired", Offer(list, "Cars").expire.text);

        list.closeTransportsList();
        list = OpenTransports(2);
        // For truck 2, the Cars offer instead names the trailer it needs, in capitals; truck 60
        // gets no offers at all.
        Assert.Equal(labels.trailer_needed.ToUpper(), Offer(list, "Cars").wrong_trailer.text);
        list.closeTransportsList();
        Assert.True(OpenTransports(60).no_transports.activeSelf);
    }

    [Fact]
    public void Load()
    {
        Dispatcher();
        var list = OpenTransports(1);
        // Each cargo needing a license the driver lacks stops at a warning toast naming that
        // license.
        foreach (var (cargo, label) in new[] { ("Glassware", labels.no_fragile_license), ("Fuel", labels.no_danger_license), ("Rotor blade", labels.no_oversized_license) })
        {
            Offer(list, cargo).loadTruck();
            Assert.Equal(label, GameScene.Toast("WarningPopup"));
        }
        Offer(list, "Machine parts").askForLoading();
        Confirm();
        // Loading machine parts sets the cargo, transport city and destination 4, and the 1050 km
        // distance, with revenue taken from the server.
        Assert.True(Host.RunUntil(() => Truck(1).transport_cargo != ""));
        Assert.Equal(("Machine parts", 4, 4, 1050), (Truck(1).transport_cargo, Truck(1).transport_city, Truck(1).route_destination, Truck(1).route_distance));
        Assert.Equal((int)WorldTruck(1)["transport_revenue"], Truck(1).transport_revenue);
        Assert.Equal("Truck loaded", GameScene.Toast("SuccessPopup"));
        // One frame after the success toast, the transports list is gone and the dispatcher screen
        // is shown again.
        Host.Run(1);
        Assert.Null(Object.FindObjectOfType<transports_list>());
        Assert.True(first.root.activeSelf);
    }

    [Fact]
    public void Unload()
    {
        Dispatcher();
        // bonus_truck is zeroed in both the server world and the client so the two start equal.
        Server.World["users"][0]["bonus_truck"] = User.me.bonus_truck = 0;
        var row = OwnRow(60);
        int driving = Truck(60).transport_driving_time;
        Truck(60).transport_driving_time = 30;   // a run under one minute
        row.clickUnload();
        Assert.Equal("0 km/h", unloader.averageSpeed.text);
        Truck(60).transport_driving_time = driving;
        row.clickUnload();
        // With the real driving time restored, the full figures appear; 15 hours at 70 km/h is
        // 1050 km.
        Assert.Equal(("15:00:00", "70 km/h", 21000.ToString("N0") + " EUR", "+30"),
            (unloader.drivingTime.text, unloader.averageSpeed.text, unloader.moneyReceived.text, unloader.experienceShare.text));
        int money = User.company.money;
        unloader.unloadTruck();
        Assert.True(Host.RunUntil(() => !unloader.unloadPanel.activeSelf));
        Assert.Equal(money + 21000, User.company.money);
        // Unloading pays 21000 and raises the score to 1230; client money then matches the server.
        Assert.Equal(1230, User.me.current_score);
        Assert.Equal("", row.cargo.text);
        Assert.True(row.loadBtn.activeSelf);
        Assert.Equal((int)Server.World["users"][0]["company"]["money"], User.company.money);
        int trucks = User.trucks.Count;
        // Some frames later the player owns one more truck.
        Assert.True(Host.RunUntil(() => User.trucks.Count == trucks + 1));
    }

    dispatcher_premium Premium(bool extend = true)
    {
        Dispatcher();
        var p = GameScene.Screen<dispatcher_premium>();
        p.eachTruckPrefab = GameScene.Prefab<eachPremiumDispatcher>();
        p.eachTruckPrefab.GetComponent<eachPremiumDispatcher>().checkbox.name = "PremiumCheckbox";
        p.transportsPopup = active.transportsPopup;
        // The style panel starts hidden so tests can see whether an action opened it.
        p.select_driving_style.SetActive(false);
        if (extend)
        {
            // With extend, premium is bought first and the setup waits until its warning hides.
            p.extendPremiumTable();
            Assert.True(Host.RunUntil(() => !p.no_premium_warning.activeSelf));
        }
        p.openTrucksTab();
        // Rows get a listener calling check, so setting a row checkbox's isOn updates
        // trucks_selected.
        foreach (var row in Object.FindObjectsOfType<eachPremiumDispatcher>()) row.checkbox.onValueChanged.AddListener(_ => row.check());
        return p;
    }

    static void Select(params int[] ids)
    {
        // trucks_selected is static and holds ids as strings; clearing it first replaces any
        // earlier selection.
        eachPremiumDispatcher.trucks_selected.Clear();
        eachPremiumDispatcher.trucks_selected.AddRange(ids.Select(i => i.ToString()));
    }

    [Fact]
    public void PremiumTable()
    {
        var p = Premium(false);
        Assert.True(p.no_premium_warning.activeSelf);
        // The header checkbox selects every row; unticking row 2 leaves trucks 1, 3, 60 and 61.
        p.checkbox.isOn = true;
        p.check();
        Row<eachPremiumDispatcher>(2).checkbox.isOn = false;
        Assert.Equal(new[] { "1", "3", "60", "61" }, eachPremiumDispatcher.trucks_selected);
        // Without premium, loadAll and routeAll do nothing: no warning toast and no map.
        p.loadAll();
        p.routeAll();
        Assert.Null(GameScene.Toast("WarningPopup"));
        Assert.False(map.uiMap.activeSelf);

        p.closeTrucksTab();
        // Five fixture trucks plus 46 copies make 51; a page holds 50, so page two shows only
        // truck 145, the last copy.
        MoreTrucks(46);
        p.openTrucksTab();
        Host.Frame();
        Assert.Equal(50, p.parent.childCount);
        // Reopening the tab clears the selection.
        Assert.Empty(eachPremiumDispatcher.trucks_selected);
        Assert.True(p.nextPage.activeSelf);
        p.next();
        Host.Frame();
        Assert.Equal("ActiveTruck145", p.parent.GetChild(0).name);
        Assert.True(p.prevPage.activeSelf);
        p.prev();
        Host.Frame();
        Assert.Equal(50, p.parent.childCount);
    }

    [Fact]
    public void ExtendPremiumTable()
    {
        var p = Premium(false);
        p.extendPremiumTable();
        Assert.True(Host.RunUntil(() => !p.no_premium_warning.activeSelf));
        Assert.Equal((int)Server.World["users"][0]["premium_table"], User.me.premium_table);
        // The premium date lies in the future and matches the server; diamonds drop to 200 on both
        // sides.
        Assert.True(User.me.premium_table > _GLOBAL.getTime());
        Assert.Equal((200, 200), (User.me.diamonds, (int)Server.World["users"][0]["diamonds"]));
        Assert.Equal("SUCCESS", GameScene.Toast("SuccessPopup"));
    }

    [Fact]
    public void PremiumChecks()
    {
        var p = Premium();
        // Check replaces the selection, runs the action and reads the first Text of the warning
        // toast, then blanks that text so a later check cannot pass on an old message.
        void Check(System.Action act, string label, params int[] ids)
        {
            Select(ids);
            act();
            var toast = GameObject.Find("WarningPopup(Clone)").GetComponentsInChildren<Text>().First();
            Assert.Equal(label, toast.text);
            toast.text = "";
        }
        // Each check picks trucks whose state breaks one rule: truck 1 has no route, 1 and 60
        // stand in different cities, 60 has cargo, 4 is a city truck, 61 is on a route, 2 has no
        // trailer, 3 heads to a demand city, and 1 has no second driver.
        Check(() => p.openDrivingStyle(), labels.selected_trucks_no_route, 1);
        Check(p.loadAll, labels.selected_trucks_different_cities, 1, 60);
        Check(p.routeAll, labels.selected_trucks_different_cities, 1, 60);
        Check(p.loadAll, labels.selected_trucks_has_cargo, 60);
        foreach (var act in new System.Action[] { p.loadAll, p.routeAll, p.reverseRoute, p.unloadAll })
            Check(act, labels.selected_trucks_city_trucks, 4);
        foreach (var act in new System.Action[] { p.loadAll, p.routeAll, p.unloadAll })
            Check(act, labels.selected_trucks_in_route, 61);
        Check(p.loadAll, labels.selected_trucks_no_trailer, 2);
        Check(p.reverseRoute, labels.selected_trucks_no_route, 1);
        Check(p.reverseRoute, labels.selected_trucks_to_demand_city, 3);
        Check(p.unloadAll, labels.selected_trucks_no_loaded, 1);
        Check(p.switchAllDrivers, labels.selected_trucks_no_second_driver, 1);

        // An overdue control makes load and route name the truck by its plate in place of %plate%.
        Truck(2).next_control = _GLOBAL.getTime() - 1;
        Check(p.loadAll, labels.expired_revision_multiple_alert.Replace("%plate%", "B-NW 102"), 2);
        Check(p.routeAll, labels.expired_revision_multiple_alert.Replace("%plate%", "B-NW 102"), 2);
        // Trucks 1, 60 and 61, plus driver 4 (truck 3's second driver), are blocked until 3600
        // past now, so each action reports a block; switching on truck 3 names the blocked driver.
        Truck(1).blocked_finish = Truck(60).blocked_finish = Truck(61).blocked_finish = User.drivers.Find(d => d.id == 4).blocked_finish = _GLOBAL.getTime() + 3600;
        Check(() => p.openDrivingStyle(), labels.selected_trucks_blocked, 61);
        Check(p.loadAll, labels.selected_trucks_blocked, 1);
        Check(p.routeAll, labels.selected_trucks_blocked, 1);
        Check(p.reverseRoute, labels.selected_trucks_blocked, 61);
        Check(p.unloadAll, labels.selected_trucks_blocked, 60);
        Check(p.switchAllDrivers, labels.selected_trucks_blocked_driver, 3);
        Truck(1).transport_city = 4;
        Check(p.unloadAll, labels.selected_trucks_no_demand_city, 1);
        // None of the refused actions opened the style panel, the map or the transports popup.
        Assert.False(p.select_driving_style.activeSelf || map.uiMap.activeSelf);
        Assert.Null(GameObject.Find("TransportsPopup(Clone)"));

        // As in DrivingStyle, a bulk style change with no fuel and 100 money stops at the money
        // dialog and sends nothing.
        User.company.money = 100;
        Truck(3).fuel_left = 0;
        Select(3);
        p.openDrivingStyle();
        p.changeDrivingStyle(1);
        Assert.Equal(labels.no_money_for_gas, Dialog("DialogPopupMessage"));
        Host.Run(1);
        Assert.Equal((2, 3), ((int)WorldTruck(3)["driving_style"], (int)WorldTruck(3)["driver1"]));
    }

    [Fact]
    public void PremiumStyleStopAll()
    {
        var p = Premium();
        Select(3, 61);
        p.openDrivingStyle();
        Assert.True(p.select_driving_style.activeSelf);
        p.changeDrivingStyle(4);
        // Style 4 reaches both trucks, and the panel closes once it is done.
        Assert.True(Host.RunUntil(() => Truck(61).driving_style == 4 && !p.select_driving_style.activeSelf));
        Assert.Equal((4, 4), ((int)WorldTruck(3)["driving_style"], Truck(3).driving_style));
        Assert.Equal("VERY FAST DRIVING", Row<eachPremiumDispatcher>(3).drivingStyle.text);
        // stopAllTrucks sets style 0 on both selected trucks.
        p.stopAllTrucks();
        Assert.True(Host.RunUntil(() => Truck(3).driving_style == 0 && Truck(61).driving_style == 0));
        Assert.Equal(0, (int)WorldTruck(61)["driving_style"]);
    }

    [Fact]
    public void PremiumLoad()
    {
        var p = Premium();
        Select(1);
        p.loadAll();
        Assert.NotNull(GameObject.Find("TransportsPopup(Clone)"));
        Assert.Equal(("1", 1, 1), (dispatcher_active_trucks.selectedTruckID, dispatcher_active_trucks.selectedCityID, dispatcher_active_trucks.selectedTrailer.id));
        Assert.False(first.root.activeSelf);
    }

    [Fact]
    public void PremiumRoute()
    {
        var p = Premium();
        Select(1, 2);
        p.routeAll();
        Assert.True(Host.RunUntil(() => OnlineMapsMarkerManager.instance.items.Count == 3));
        // With several trucks, the selection is stored as ids joined by commas.
        Assert.Equal("1,2", dispatcher_active_trucks.selectedTruckID);
        // Clicking Hamburg, city 2, and starting the route sends both selected trucks there.
        OnlineMapsMarkerManager.instance.items[1].Click();
        world.startRoute();
        Assert.True(Host.RunUntil(() => Truck(2).route_destination == 2));
        Assert.Equal((2, 2), (Truck(1).route_destination, (int)WorldTruck(2)["route_destination"]));
        Assert.Equal("Hamburg\nGermany", Row<eachPremiumDispatcher>(2).toCity.text);
    }

    [Fact]
    public void PremiumReverse()
    {
        var p = Premium();
        Select(61);
        p.reverseRoute();
        Assert.True(Host.RunUntil(() => Truck(61).city == 1));
        Assert.Equal(("Berlin\nGermany", 1), (Row<eachPremiumDispatcher>(61).fromCity.text, (int)WorldTruck(61)["city"]));
    }

    [Fact]
    public void PremiumUnload()
    {
        var p = Premium();
        int money = User.company.money;
        Select(60);
        p.unloadAll();
        Assert.True(Host.RunUntil(() => User.company.money == money + 21000));
        // The toast fills %money% with the formatted payout and %exp% with the experience.
        Assert.Equal(labels.selected_trucks_unloaded.Replace("%money%", 21000.ToString("N0") + " EUR").Replace("%exp%", "30"), GameScene.Toast("SuccessPopup"));
        Assert.Equal(1230, User.me.current_score);
        Assert.Equal("", Row<eachPremiumDispatcher>(60).cargo.text);
        Assert.Equal("", (string)WorldTruck(60)["transport_cargo"]);
    }

    [Fact]
    public void PremiumSwapDrivers()
    {
        var p = Premium();
        Select(3);
        p.switchAllDrivers();
        Assert.True(Host.RunUntil(() => Truck(3).driver1 == 4));
        Assert.Equal((3, 4), (Truck(3).driver2, (int)WorldTruck(3)["driver1"]));
    }

    [Fact]
    public void PremiumRowActions()
    {
        // Premium(false): the row buttons work without a premium table.
        Premium(false);
        eachPremiumDispatcher R(int id) { return Row<eachPremiumDispatcher>(id); }
        R(61).changeDrivingStyle(3);
        Assert.True(Host.RunUntil(() => Truck(61).driving_style == 3));
        R(61).reverseRoute();
        Assert.True(Host.RunUntil(() => Truck(61).city == 1));
        R(3).switchDrivers();
        Assert.True(Host.RunUntil(() => Truck(3).driver1 == 4));
        R(2).emergencyRepair();
        Assert.True(Host.RunUntil(() => Truck(2).blocked_finish > 0));
        // skipTimeProceed skips without a dialog, unlike skipTimeAsk.
        R(2).skipTimeProceed();
        Assert.True(Host.RunUntil(() => Truck(2).blocked_finish == 0));
        Assert.Equal((int)Server.World["users"][0]["diamonds"], User.me.diamonds);
        Assert.Equal((3, 1, 4), ((int)WorldTruck(61)["driving_style"], (int)WorldTruck(61)["city"], (int)WorldTruck(3)["driver1"]));

        // Row load, unload and route open the same panels as the single-truck rows.
        R(1).clickLoad();
        Assert.NotNull(GameObject.Find("TransportsPopup(Clone)"));
        R(60).clickUnload();
        Assert.Equal("MACHINE PARTS", unloader.cargo.text);
        R(1).clickRoute();
        Assert.True(Host.RunUntil(() => OnlineMapsMarkerManager.instance.items.Count == 3));
    }

    [Fact]
    public void PanAndZoom()
    {
        // Input and Screen have settable fields here, so each frame sees the values set just
        // before it.
        Host.Reset();
        GameScene.Build();
        // tutorial = 1 lets pan and zoom respond; at 0 the scroll below is ignored.
        User.me = new Store.UserDB { tutorial = 1 };
        var p = GameScene.Screen<PanAndZoom>();
        Host.Frame();
        Input.axes["Mouse ScrollWheel"] = 0.5f;
        Host.Frame();
        Input.axes.Clear();
        // A 0.5 scroll step brings the scale to 1.25.
        Assert.Equal(1.25f, p.image.localScale.x, 3);
        Input.mouseButtons.Add(0);
        Input.mousePosition = new Vector3(100, 100);
        Host.Frame();
        // Dragging with the left button from (100, 100) to (130, 90) moves the image by (30, −10).
        Input.mousePosition = new Vector3(130, 90);
        Host.Frame();
        Input.mouseButtons.Clear();
        Assert.Equal(new Vector2(30, -10), p.image.anchoredPosition);
        Input.touches.Add(new Touch { position = new Vector2(0, 0), deltaPosition = Vector2.zero });
        // The second touch moved from (200, 0) to (100, 0), so the finger gap shrank from 200 to
        // 100; 100 × 0.005 takes the scale from 1.25 to 0.75.
        Input.touches.Add(new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(-100, 0) });
        Host.Frame();
        Input.touches.Clear();
        Assert.Equal(1.25f - 100 * 0.005f, p.image.localScale.x, 3);

        User.me.tutorial = 0;
        Input.axes["Mouse ScrollWheel"] = 0.5f;
        Host.Frame();
        Assert.Equal(0.75f, p.image.localScale.x, 3);
        User.me.tutorial = 1;
        // At 1024 × 768 with a UI component present, the frame disables PanAndZoom, and the 0.5
        // scroll still left in Input.axes no longer changes the scale.
        Screen.width = 1024; Screen.height = 768;
        GameScene.Screen<UI>();
        Host.Frame();
        Screen.width = 1920; Screen.height = 1080;
        Assert.False(p.enabled);
        Host.Frame();
        Assert.Equal(0.75f, p.image.localScale.x, 3);
    }

    [Fact]
    public void MapDemo()
    {
        Host.Reset();
        // setLinkBetweenCities, added to an object holding both managers, creates two markers and
        // a line through their positions.
        var go = new GameObject("Map");
        go.AddComponent<OnlineMapsMarkerManager>(); go.AddComponent<OnlineMapsDrawingElementManager>();
        go.AddComponent<setLinkBetweenCities>();
        var markers = OnlineMapsMarkerManager.instance.items;
        Assert.Equal(new[] { "Marker 1", "Marker 2" }, markers.Select(m => m.label));
        var line = (OnlineMapsDrawingLine)OnlineMapsDrawingElementManager.instance.items[0];
        Assert.Equal(new[] { markers[0].position, markers[1].position }, line.points);
    }
}
