/*
 * Tests for the service, gas-station and warehouse screens, driven against an in-process server
 * whose state lives in the Server.World JSON. Each test first gets a logged-in English scene
 * through Enter, which may change the fresh world before login. The screen helpers then assign the
 * prefab fields the scene would otherwise hold and open a tab. Each test calls the screens' public
 * methods and checks both the UI text and the matching server JSON. The money and diamond asserts
 * imply a start of 250,000 money and 300 diamonds, and each test's sums are traced from those
 * figures.
 */
using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ServiceGasWarehouseTests
{
    /// <summary>
    /// A getter rather than a cached field, so each access reads whatever world Server.World
    /// currently holds, including the fresh one each test logs into.
    /// </summary>
    static JToken Company { get { return Server.World["users"][0]["company"]; } }

    /// <summary>
    /// Looks an entry up by its id in one of the company's lists; First throws
    /// InvalidOperationException when no entry has that id, so a wrong id fails the test at once.
    /// </summary>
    static JToken Of(string list, int id) { return Company[list].First(x => (int)x["id"] == id); }

    /// <summary>Logs in (after a change to the fresh world, if any) and enters world 1 in English.</summary>
    static void Enter(Action tweak = null)
    {
        Harness.StartLoggedIn(tweak);
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        GameScene.Wire(GameScene.Canvas.AddComponent<companiesSprites>());
        // One frame lets the newly added language and sprite components run before a screen is
        // built on top of them.
        Host.Frame();
    }

    static T[] All<T>() where T : Object { return Object.FindObjectsOfType<T>(); }

    /// <summary>The service trucks tab open, truck 1's check-up due in 2 days.</summary>
    static service_trucks Service(string plate)
    {
        // The due date is the world's clock plus 2 × 86,400 seconds, which is why the third row of
        // ServiceTrucks reads revision_after_days with %days% replaced by 2.
        Enter(() => Of("trucks_list", 1)["next_control"] = (int)Server.World["time"] + 2 * 86400);
        var s = GameScene.Screen<service_trucks>();
        // All three prefabs must be assigned before openTrucksTab, since rows, parts and mechanics
        // are instantiated from them.
        s.eachTruckPrefab = GameScene.Prefab<eachOwnServiceTruck>();
        s.mechanicPartPrefab = GameScene.Prefab<eachMechanicPart>();
        s.mechanicWorkingPrefab = GameScene.Prefab<eachWorkingMechanic>();
        s.openTrucksTab();
        // First throws if no row shows the plate, so a missing truck fails here rather than in a
        // later assert.
        All<eachOwnServiceTruck>().First(r => r.registerPlate.text == plate).clickDetails();
        return s;
    }

    [Fact]
    public void ServiceTrucks()
    {
        var s = Service("B-NW 102");
        var rows = All<eachOwnServiceTruck>();
        Assert.Equal(new[] { "B-NW 102", "B-NW 140", "B-NW 101" }, rows.Select(r => r.registerPlate.text));
        // Only truck 1 had its control date moved ahead, so only its row shows the countdown; the
        // other two still report service_needed.
        Assert.Equal(new[] { labels.service_needed, labels.service_needed, labels.revision_after_days.Replace("%days%", "2") }, rows.Select(r => r.mention.text));
        Assert.False(s.no_trucks.activeSelf);
        Assert.Equal("Roadmaster 500", s.details_name.text);
        Assert.Equal("engine\ngearbox\nbrakes\ntyres\nsuspension\n", s.details_mechanics_list.text);
        var parts = All<eachMechanicPart>();
        Assert.Equal(labels.mechanic_condition[2], parts[2].condition.text);
        // Of the five parts, only brakes (index 2) offers a service button, and the repair and
        // replace tests below start from that row.
        Assert.Equal(new[] { false, false, true, false, false }, parts.Select(p => p.serviceButton.activeSelf));
        Assert.True(s.details_button_revision.activeSelf);
    }

    [Fact]
    public void SkipServiceBlock()
    {
        var s = Service("B-NW 140");
        var header = GameScene.Header();
        // Truck 140 is blocked by a repair, so the revision button stays hidden until the block is
        // skipped or runs out.
        Assert.Equal("Repair", s.details_block_reason.text);
        Assert.False(s.details_button_revision.activeSelf);
        s.skipTimeAsk();
        Assert.Equal(labels.pay_diamonds_speed_up_ask.Replace("%vtp%", "4"), GameObject.Find("DialogPopupMessage").GetComponent<Text>().text);
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => s.details_button_revision.activeSelf));
        // The speed-up asked for 4 diamonds, so 300 − 4 = 296.
        Assert.Equal(296, User.me.diamonds);
        var ida = User.mechanics.Find(m => m.id == 40);
        // Skipping frees mechanic 40 both on the client and in the server JSON, with
        // blocked_finish and truck both back to 0.
        Assert.Equal(new[] { 0, 0 }, new[] { ida.blocked_finish, ida.truck });
        Assert.Equal(0, (int)Of("trucks_list", 40)["blocked_finish"]);
        Assert.Equal(0, (int)Of("mechanics_list", 40)["truck"]);

        // a wait with no mechanic on it, as registerTruck leaves
        GameObject.Find("GeneralDialogPopup(Clone)").GetComponent<Ricimi.Popup>().Close();
        // The first dialog is closed and given a second to go, so the Press below hits the new
        // dialog's OK button.
        Host.Run(1);
        // The chained assignment gives the server entry and the client truck the same finish time,
        // 3,000 seconds from now, so the two sides agree when the skip is priced.
        Of("trucks_list", 2)["blocked_finish"] = User.trucks.Find(t => t.id == 2).blocked_finish = Server.Now() + 3000;
        All<eachOwnServiceTruck>().First(r => r.registerPlate.text == "B-NW 102").clickDetails();
        s.skipTimeAsk();
        GameScene.Press("OKGeneralDialogPopup");
        // With no mechanic on the wait, the skip costs one diamond: 296 − 1 = 295.
        Assert.True(Host.RunUntil(() => header.diamonds.text == "295"));
    }

    [Fact]
    public void RepairPart()
    {
        var s = Service("B-NW 102");
        All<eachMechanicPart>()[2].repairPart();
        Assert.Equal("BRAKES", s.repair_truck_part.text);
        Assert.Equal("1,200 " + labels.currency, s.repair_repair_price.text);
        var mia = All<eachWorkingMechanic>().Single();
        Assert.Equal("Mia Wolf", mia.name.text);
        s.repairPart();
        // With no mechanic selected, the repair is refused by a warning toast, and the missing
        // waiting popup shows that no request went out.
        Assert.Equal(labels.incorect_mechanics_number, GameScene.Toast("WarningPopup"));
        Assert.Null(GameObject.Find("GeneralWaitingPopup(Clone)"));
        mia.clickButton();
        Assert.Equal("1/1", s.repair_repair_mechanics.text);
        s.repairPart();
        Assert.True(Host.RunUntil(() => GameScene.Toast("SuccessPopup") != null));
        var truck = User.trucks.Find(t => t.id == 2);
        // Only brakes moves up to 5 and tyres stays at 4, so the repair touched the chosen part
        // alone; the repairs list is emptied.
        Assert.Equal(new[] { "engine=5|gearbox=5|brakes=5|tyres=4|suspension=5", "" }, new[] { truck.revision, truck.repairs });
        Assert.True(s.details_button_skip_time.activeSelf);
        // 250,000 − 1,200 repair price = 248,800, checked on the client here and in the server
        // JSON next.
        Assert.Equal(248800, User.company.money);
        Assert.Equal(248800, (int)Company["money"]);
        // Mechanic 2 (Mia Wolf) is now tied to truck 2 until the repair finishes.
        Assert.Equal(2, (int)Of("mechanics_list", 2)["truck"]);
    }

    [Fact]
    public void ReplacePart()
    {
        var s = Service("B-NW 102");
        All<eachMechanicPart>()[2].repairPart();
        Assert.Equal(new[] { "3,000 " + labels.currency, "5,250 " + labels.currency, "60 " + labels.diamonds.ToUpper() },
            new[] { s.replace_standard_price.text, s.replace_superior_price.text, s.replace_premium_price.text });
        All<eachWorkingMechanic>().Single().clickButton();
        // The superior part needs two mechanics and only one is picked, so replacePart(2) below is
        // refused.
        Assert.Equal("1/2", s.replace_superior_mechaics.text);
        s.replacePart(2);
        Assert.Equal(labels.incorect_mechanics_number, GameScene.Toast("WarningPopup"));
        s.replacePart(3);
        Assert.True(Host.RunUntil(() => GameScene.Toast("SuccessPopup") != null));
        // The premium part (option 3) is paid in diamonds: 300 − 60 = 240. Money stays at 250,000.
        Assert.Equal(240, User.me.diamonds);
        Assert.Equal(240, (int)Server.World["users"][0]["diamonds"]);
        Assert.Equal(250000, User.company.money);
        Assert.Equal("", User.trucks.Find(t => t.id == 2).repairs);
    }

    [Fact]
    public void Revision()
    {
        var s = Service("B-NW 101");
        s.openRevisionPanel();
        // A revision takes two hours in this world and needs two mechanics, as the "1/2" counter
        // below shows.
        Assert.Equal("2:0:00", s.revision_time.text);
        var mechanics = All<eachWorkingMechanic>();
        Assert.Equal(new[] { "Tom Fischer", "Mia Wolf" }, mechanics.Select(m => m.name.text));
        mechanics[0].clickButton();
        Assert.Equal("1/2", s.revision_mechanics.text);
        s.startRevision();
        Assert.Equal(labels.incorect_mechanics_number, GameScene.Toast("WarningPopup"));
        mechanics[1].clickButton();
        s.startRevision();
        var truck = User.trucks.Find(t => t.id == 1);
        // A finished start moves the next control more than seven days past the current time; the
        // server value must then match the client's.
        Assert.True(Host.RunUntil(() => truck.next_control > _GLOBAL.getTime() + 7 * 86400));
        Assert.Equal((int)Of("trucks_list", 1)["next_control"], truck.next_control);
        Assert.True(s.details_button_skip_time.activeSelf);
        // Both mechanics (ids 1 and 2) hold truck 1, each counts the two mechanics blocked
        // together, and both share the truck's blocked_finish.
        Assert.All(User.mechanics.FindAll(m => m.id <= 2), m => Assert.Equal((1, 2, truck.blocked_finish), (m.truck, m.other_mechanics_blocked, m.blocked_finish)));
        Assert.Equal(1, (int)Of("mechanics_list", 1)["truck"]);
    }

    [Fact]
    public void StationTanks()
    {
        Enter();
        var g = GameScene.Screen<gas_station_tanks>();
        g.openTab();
        // The seeded company owns one tank, so only tank1 is visible.
        Assert.Equal(new[] { true, false, false, false, false }, new[] { g.tank1, g.tank2, g.tank3, g.tank4, g.tank5 }.Select(t => t.activeSelf));
        // 3,000 L at 60% gives a capacity of 5,000 L.
        Assert.Equal(new[] { "3,000 L", "60.0%" }, new[] { g.left1.text, g.percent_text1.text });
        Assert.False(g.refillInfos.activeSelf);
        g.toggle1.isOn = true;
        g.clickToggle();
        // Refilling to full adds 5,000 − 3,000 = 2,000 L, and at 1.2 per litre that costs 2,400.
        Assert.Equal(new[] { "2,000 L", labels.price + ": 1.2 " + labels.currency + "/L", "2,400 " + labels.currency },
            new[] { g.fuelAmount.text, g.pricePerL.text, g.totalPrice.text });
        g.refillTanks();
        Assert.True(Host.RunUntil(() => g.percent_text1.text == "100%"));
        Assert.Equal("5,000 L", g.left1.text);
        // 250,000 − 2,400 = 247,600.
        Assert.Equal(247600, User.company.money);
        // gas_tanks is stored as a JSON string inside the company, so it is parsed before reading
        // tank t1.
        Assert.Equal(5000, (int)JObject.Parse((string)Company["gas_tanks"])["t1"]["left"]);
    }

    [Fact]
    public void TruckRefuel()
    {
        Enter();
        var g = GameScene.Screen<gas_station_trucks>();
        g.eachTruckPrefab = GameScene.Prefab<eachOwnGasStationTruck>();
        // Five blank options are put on the prefab's tanks dropdown before rows are built from it;
        // the asserts below read option 0's text on a row.
        g.eachTruckPrefab.GetComponent<eachOwnGasStationTruck>().tanks.options = Enumerable.Range(1, 5).Select(i => new Dropdown.OptionData()).ToList();
        g.openTrucksTab();
        var rows = All<eachOwnGasStationTruck>();
        Assert.Equal(new[] { "B-NW 140", "B-NW 101", "B-NW 102", "" }, rows.Select(r => r.registerPlate.text));
        var row = rows[1];
        // The asserts fit a 600 L truck holding 400 L, since 400 / 600 rounds to 67%.
        Assert.Equal(new[] { labels.fuel + " 67%", labels.tank + " 1 (3000 L)" }, new[] { row.fuelLevel.text, row.tanks.options[0].text });
        row.openRefillPanel();
        row.slider.value = 0.5f;
        row.updateSlider();
        // Half the slider gives 100 L, which fits a range of 200 L, the room left in a 600 L truck
        // holding 400 L.
        Assert.Equal("100 L", row.refillAmount.text);
        row.clickRefill();
        // 500 / 600 rounds to 83%, and tank 1 drops from 3,000 to 2,900 L.
        Assert.True(Host.RunUntil(() => row.fuelLevel.text == labels.fuel + " 83%"));
        Assert.Equal(labels.tank + " 1 (2900 L)", row.tanks.options[0].text);
        Assert.Equal(500, (int)Of("trucks_list", 1)["fuel_left"]);
        Assert.Equal(2900, (int)JObject.Parse((string)Company["gas_tanks"])["t1"]["left"]);
    }

    /// <summary>The warehouse storage listed (a second city van, id 70 of size 12, beside van 4); with demand, the first row clicked.</summary>
    static warehouse_storage Storage(bool demand)
    {
        // The clone copies van 4's entry, so both vans qualify for the same city demand and
        // CityDelivery can send one after the other.
        Enter(() => { var van = Of("trucks_list", 4).DeepClone(); van["id"] = 70; van["size"] = 12; ((JArray)Company["trucks_list"]).Add(van); });
        var w = GameScene.Screen<warehouse_storage>();
        w.cargoPrefab = GameScene.Prefab<eachWarehouseStorage>();
        w.truckPrefab = GameScene.Prefab<eachDemandCityTruck>();
        w.driverPrefab = GameScene.Prefab<eachDriverForCityTruck>();
        w.getWarehouseStorage();
        Assert.True(Host.RunUntil(() => All<eachWarehouseStorage>().Length == 1));
        // One more frame after the row appears lets the screen settle before a row is clicked or
        // fields are read.
        Host.Frame();
        if (demand)
        {
            All<eachWarehouseStorage>()[0].click();
            Assert.True(Host.RunUntil(() => w.demandDetails.activeSelf));
        }
        return w;
    }

    [Fact]
    public void StorageList()
    {
        var w = Storage(false);
        var row = GameObject.Find("WarehouseCargo-3-7").GetComponent<eachWarehouseStorage>();
        Assert.Equal(new[] { "Groceries", "9.5 " + labels.tUnit }, new[] { row.cargo.text, row.weight.text });
        Assert.True(row.tone.activeSelf);
        Assert.False(w.noStorage.activeSelf);

        // a name with quotes and a backslash reads as written
        Company["warehouse_storage"][0]["cargo_name"] = "Pipes 12\" \\ 6m";
        // Clearing first and waiting a frame removes the old row, so the count of 1 below belongs
        // to the refetched list.
        w.clearAll();
        Host.Frame();
        w.getWarehouseStorage();
        Assert.True(Host.RunUntil(() => All<eachWarehouseStorage>().Length == 1));
        Assert.Equal("Pipes 12\" \\ 6m", All<eachWarehouseStorage>()[0].cargo.text);
    }

    [Fact]
    public void CityDemand()
    {
        var w = Storage(false);
        Assert.False(w.sendButton.activeSelf);
        // Before any cargo is chosen, the send button is hidden and cannotSend is shown.
        Assert.True(w.cannotSend.activeSelf);
        All<eachWarehouseStorage>()[0].click();
        Assert.True(Host.RunUntil(() => w.demandDetails.activeSelf));
        Assert.Equal(new[] { "Berlin (Germany)", "40 " + labels.dUnit, "75%", "+ 42 " + labels.currency, "~2h 0m" },
            new[] { w.demandCity.text, w.distance.text, w.demandRatio.text, w.reward.text, w.eta.text });
        Assert.Equal(new[] { "truckSupplier4", "truckSupplier70" }, All<eachDemandCityTruck>().Select(c => c.name));
        Assert.Equal(new[] { "driverSupplier5", "driverSupplier40", "driverSupplier41" }, All<eachDriverForCityTruck>().Select(c => c.name));
        // Selection is static on the row classes, and by default falls on the first truck and
        // driver listed: 4 and 5.
        Assert.Equal((4, 5), (eachDemandCityTruck.selectedTruck, eachDriverForCityTruck.selectedDriver));
        Host.Frame();
        Assert.True(w.sendButton.activeSelf);
    }

    [Fact]
    public void CityDelivery()
    {
        var w = Storage(true);
        w.loadTruck();
        // After the first load, van 4 and driver 5 leave their lists and the selection moves on to
        // van 70 and driver 41.
        Assert.True(Host.RunUntil(() => eachDemandCityTruck.selectedTruck == 70));
        var van = User.trucks.Find(t => t.id == 4);
        Assert.Equal(("Groceries", 5, 1), (van.transport_cargo, van.driver1, van.route_destination));
        Assert.Null(GameObject.Find("truckSupplier4"));
        Assert.Null(GameObject.Find("driverSupplier5"));
        Assert.Equal(41, eachDriverForCityTruck.selectedDriver);
        // The first load takes 3.5 t off the 9.5 t stock, leaving 6.0 t. The second load clears
        // the storage.
        Assert.Equal("6.0 " + labels.tUnit, All<eachWarehouseStorage>()[0].weight.text);
        w.loadTruck();
        Assert.True(Host.RunUntil(() => w.noStorage.activeSelf));
        Assert.Empty(Company["warehouse_storage"]);
        Assert.Equal(70, (int)Of("drivers_list", 41)["truck"]);
    }

    /// <summary>The long-haul screen after getCompanies, then the given number of steps: 1 the second company clicked, 2 its demand clicked.</summary>
    static warehouse_supplier Supplier(int steps)
    {
        Enter();
        var w = GameScene.Screen<warehouse_supplier>();
        // Enter put the companiesSprites component on the canvas, and this lookup hands that same
        // instance to the screen.
        w.companiesSprites = Object.FindObjectOfType<companiesSprites>();
        w.companyPrefab = GameScene.Prefab<eachCompanySupplier>();
        w.demandsPrefab = GameScene.Prefab<eachCompanyDepositTransport>();
        w.truckPrefab = GameScene.Prefab<eachDemandLongHaulTruck>();
        w.getCompanies();
        Assert.True(Host.RunUntil(() => All<eachCompanySupplier>().Length > 0));
        if (steps >= 1)
        {
            All<eachCompanySupplier>()[1].click();
            Assert.True(Host.RunUntil(() => w.stepDemands.activeSelf));
        }
        if (steps >= 2)
        {
            All<eachCompanyDepositTransport>()[0].click();
            Assert.True(Host.RunUntil(() => w.supplyDetails.activeSelf));
        }
        return w;
    }

    [Fact]
    public void LongHaulCompanies()
    {
        var w = Supplier(0);
        var logos = All<eachCompanySupplier>();
        // The sprite asserted next is indexed by company id, so company 5's logo is companies[5].
        Assert.Equal(new[] { 3, 5 }, logos.Select(c => c.company_id));
        Assert.Same(w.companiesSprites.companies[5], logos[1].logo.sprite);
        Assert.True(w.stepCompanies.activeSelf);
    }

    [Fact]
    public void CompanyDemands()
    {
        var w = Supplier(1);
        var row = All<eachCompanyDepositTransport>().Single();
        Assert.Equal(new[] { "Steel coils", "50 / 200" }, new[] { row.cargo.text, row.supply.text });
        Assert.True(row.findSupplier.activeSelf);
        Assert.False(w.stepCompanies.activeSelf);
    }

    [Fact]
    public void ClosestSupplier()
    {
        var w = Supplier(2);
        // The distance is shown as two legs of 290 each, while SendLongHaul checks that the
        // truck's route_distance stores a single 290.
        Assert.Equal(new[] { "Hamburg (Germany)", "290 " + labels.dUnit + " + 290 " + labels.dUnit, "85%", "+ 100 " + labels.currency },
            new[] { w.supplyCity.text, w.distance.text, w.supplyRatio.text, w.revenue.text });
        Assert.True(w.trailers1_1.gameObject.activeSelf);
        Assert.Equal("truckSupplier1", All<eachDemandLongHaulTruck>().Single().name);
        // The selected ids are kept as strings.
        Assert.Equal(("201", "1"), (w.selectedTransportId, w.selectedTruckId));
        Assert.True(w.sendTruck.activeSelf);
    }

    [Fact]
    public void SendLongHaul()
    {
        var w = Supplier(2);
        w.loadTruck();
        Assert.True(Host.RunUntil(() => w.noTrucks.activeSelf));
        Assert.Equal("Truck sent to the supplier", GameScene.Toast("SuccessPopup"));
        // Sending lowers the supply ratio from 85% to 79%, and the server's supplier 0 is left
        // with 316 available.
        Assert.Equal("79%", w.supplyRatio.text);
        var truck = User.trucks.Find(t => t.id == 1);
        Assert.Equal((201, 2, 290), (truck.transport_id, truck.route_destination, truck.route_distance));
        Assert.False(w.sendTruck.activeSelf);
        Assert.Equal(316, (int)Server.World["suppliers"][0]["available"]);
    }
}
