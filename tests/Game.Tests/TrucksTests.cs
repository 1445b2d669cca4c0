/*
 * Tests the garage: buying trucks, the truck list and detail actions, drivers, trailers and the
 * trailer shop, all checked against Server.World. Enter logs in, applies English and adds the
 * tutorial screen. Garage, Trailers and BuyScreen each build one screen from prefabs, and the
 * garage screens are kept in the static fields for the test body. Each test calls a button's
 * handler, presses OK where a dialog asks, waits with Host.RunUntil, and checks the User lists and
 * the first user's company record in the world.
 */
using System.Linq;
using System.Reflection;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrucksTests
{
    /// <summary>
    /// Each test sets the field it uses, through Garage or Trailers, before reading it.
    /// </summary>
    static garage_trucks garage;
    static garage_trailers trailers;

    /// <summary>Logged in, in English, with the tutorial and garage screens of the Game scene.</summary>
    static void Enter()
    {
        Harness.StartLoggedIn();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        GameScene.Screen<Tutorial>();
    }

    /// <summary>The garage's truck tab (driver images inside their slots, as the scene holds them), details of a truck if given.</summary>
    static Store.UserTruck Garage(int truck = 0)
    {
        Enter();
        garage = GameScene.Screen<garage_trucks>();
        var row = GameScene.Prefab<eachOwnTruck>().GetComponent<eachOwnTruck>();
        // Every driver image of the garage and of the row prefab is moved under a child of its
        // parent named after it plus "Slot", giving the nesting the scene uses.
        foreach (var d in new Component[] { garage.driver1, garage.driver2, row.driver1, row.driver2 })
            d.transform.SetParent(GameScene.Child(d.transform.parent.gameObject, d.name + "Slot").transform);
        garage.eachTruckPrefab = row.gameObject;
        garage.eachSelectDriverPrefab = GameScene.Prefab<eachSelectDriver>();
        garage.eachSelectTrailerPrefab = GameScene.Prefab<eachTrailer>();
        garage.openTrucksTab();
        // With truck 0, only the list is opened and null is returned. Otherwise that truck's
        // details are opened and its User.trucks entry is returned, so tests can watch it change.
        if (truck == 0) return null;
        GameObject.Find("EachTruck-" + truck).GetComponent<eachOwnTruck>().clickDetails();
        return User.trucks.Find(t => t.id == truck);
    }

    static void Trailers()
    {
        Enter();
        trailers = GameScene.Screen<garage_trailers>();
        trailers.eachTrailerPrefab = GameScene.Prefab<eachTrailer>();
        trailers.openTrailersTab();
    }

    static eachTrailer TrailerRow(Transform parent, int id)
    {
        // The row's trailer is a private instance field, read through reflection to match rows by
        // id; First throws if no row under parent has that id.
        var f = typeof(eachTrailer).GetField("trailer", BindingFlags.NonPublic | BindingFlags.Instance);
        return parent.GetComponentsInChildren<eachTrailer>().First(t => ((Store.UserTrailer)f.GetValue(t)).id == id);
    }

    static string Dialog()
    {
        return GameObject.Find("DialogPopupMessage").GetComponent<Text>().text;
    }

    static JToken World(string list, int id)
    {
        // Only users[0] is searched. A missing id yields null, which the sell and delete checks
        // rely on.
        return Server.World["users"][0]["company"][list].FirstOrDefault(x => (int)x["id"] == id);
    }

    /// <summary>A truck-buying popup as the garage opens it: its card prefabs set, its args given, then shown.</summary>
    static T BuyScreen<T>(params string[] args) where T : MonoBehaviour
    {
        Enter();
        GameScene.Screen<garage_first>();
        var s = GameScene.Screen<T>(false);
        s.gameObject.AddComponent<Ricimi.Popup>();
        s.gameObject.AddComponent<PopupArgs>().args = args;
        // Type.GetField returns null when there is no public field of that name, so ?. skips
        // engineGO for screens without one, while every T passed in must have truckGO.
        typeof(T).GetField("truckGO").SetValue(s, GameScene.Prefab<eachTruck>());
        typeof(T).GetField("engineGO")?.SetValue(s, GameScene.Prefab<eachEngine>());
        // The popup stays inactive until its args and prefabs are set.
        s.gameObject.SetActive(true);
        return s;
    }

    [Fact]
    public void BuyNewTruck()
    {
        var s = BuyScreen<BuyNewTrucks>("newTrucks");
        Assert.True(Host.RunUntil(() => !s.spinner.activeSelf));
        Assert.Equal("Hauler 400", s.truckName.text);
        Assert.Equal("90,000", s.price.text);
        // Engine 2 raises the price from 90,000 to 98,000, and exactly 98000 is then taken on
        // client and server. After one second, the Unity object compares equal to null, meaning
        // the popup was destroyed.
        s.engineParent.GetComponentsInChildren<eachEngine>().Single(e => e.engineID == 2).selectThisEngine();
        Assert.Equal("98,000", s.price.text);

        int money = User.company.money, trucks = User.trucks.Count;
        s.buyTruckNow();
        Assert.True(Host.RunUntil(() => User.trucks.Count == trucks + 1));
        Assert.Equal(money - 98000, User.company.money);
        Assert.Equal(480, User.trucks.Last().power);
        Assert.NotEqual(0, User.me.last_truck);
        Assert.Equal("Truck bought", GameScene.Toast("SuccessPopup"));
        Host.Run(1f);
        Assert.True(s == null);
        Assert.Equal(money - 98000, (int)Server.World["users"][0]["company"]["money"]);
    }

    [Fact]
    public void BuyUsedTruck()
    {
        var s = BuyScreen<BuyUsedTrucks>("usedTrucks");
        Assert.True(Host.RunUntil(() => !s.spinner.activeSelf));
        // Offers 6001 and 6002 are listed and the first is shown. Buying it costs 88000, keeps its
        // 95000 km, and removes offer 6001 from the world.
        Assert.Equal(new[] { 6001, 6002 }, s.truckParent.GetComponentsInChildren<eachTruck>().Select(t => t.code));
        Assert.Equal("Roadmaster 500", s.truckName.text);
        Assert.Equal("95,000 " + labels.dUnit, s.km.text);
        Assert.Equal("2021", s.year.text);
        Assert.Equal("88,000", s.price.text);

        // With tutorial at 0 before buying, the world's tutorial value is expected to become 1.
        User.me.tutorial = 0;
        int money = User.company.money, trucks = User.trucks.Count;
        s.buyTruckNow();
        Assert.True(Host.RunUntil(() => User.trucks.Count == trucks + 1));
        Assert.Equal(money - 88000, User.company.money);
        Assert.Equal(95000, User.trucks.Last().km);
        Assert.True(Host.RunUntil(() => (int)Server.World["users"][0]["tutorial"] == 1));
        Assert.DoesNotContain(Server.World["truck_offers"], o => (int)o["code"] == 6001);
    }

    [Fact]
    public void BuyTruckForVTP()
    {
        // for_city is static, so it is set before the screen starts; with 0 the truck costs 36
        // VTP, taken from diamonds on both sides.
        BuyTrucksDirectly.for_city = 0;
        var s = BuyScreen<BuyTrucksDirectly>();
        Host.Frame();
        Assert.Equal("Hauler 400", s.truckName.text);
        Assert.Equal("BUY - 36 VTP", s.buyText.text);

        int trucks = User.trucks.Count, vtp = User.me.diamonds;
        s.buyTruckNow();
        Assert.True(Host.RunUntil(() => User.trucks.Count == trucks + 1));
        Assert.Equal(vtp - 36, User.me.diamonds);
        Assert.Equal(vtp - 36, (int)Server.World["users"][0]["diamonds"]);
    }

    [Fact]
    public void GarageTruckListAndDetails()
    {
        Garage();
        int n = User.trucks.Count;
        Assert.Equal(n, garage.parent.GetComponentsInChildren<eachOwnTruck>().Length);
        Assert.False(garage.nextPage.activeSelf);
        Assert.Equal("B-NW 101", GameObject.Find("EachTruck-1").GetComponent<eachOwnTruck>().registerPlate.text);

        // a second page past 30 trucks
        var one = User.trucks[0];
        while (User.trucks.Count < 35) User.trucks.Add(one);
        // With 35 trucks, page one shows 30 rows and page two 35 - 30 = 5, where only the previous
        // arrow remains. The padding is removed from index n afterwards so later lookups see the
        // original list.
        garage.closeTrucksTab();
        garage.openTrucksTab();
        Host.Frame();
        Assert.Equal(30, garage.parent.GetComponentsInChildren<eachOwnTruck>().Length);
        garage.next();
        Host.Frame();
        Assert.Equal(5, garage.parent.GetComponentsInChildren<eachOwnTruck>().Length);
        Assert.True(garage.prevPage.activeSelf && !garage.nextPage.activeSelf);
        garage.prev();
        User.trucks.RemoveRange(n, 35 - n);

        // Truck 4's details hide the trailer image. Truck 3 offers sell and unregister but no
        // skip, while truck 40, blocked for repair, offers only skip time.
        GameObject.Find("EachTruck-4").GetComponent<eachOwnTruck>().clickDetails();
        Assert.False(garage.trailer.gameObject.activeSelf);
        garage.closeDetails();
        GameObject.Find("EachTruck-3").GetComponent<eachOwnTruck>().clickDetails();
        Assert.True(garage.details_subtab.activeSelf && !garage.list_subtab.activeSelf && garage.trailer.gameObject.activeSelf);
        Assert.Equal("Roadmaster 500", garage.details_name.text);
        Assert.Equal("B-NW 103", garage.register_plate.text);
        Assert.Equal("Berlin (Germany) -> Paris (France)", garage.details_info_city.text);
        Assert.True(garage.details_button_sell.activeSelf && garage.details_button_unregister.activeSelf && !garage.details_button_skip_time.activeSelf);

        garage.closeDetails();
        GameObject.Find("EachTruck-40").GetComponent<eachOwnTruck>().clickDetails();
        Assert.True(garage.details_button_skip_time.activeSelf && !garage.details_button_sell.activeSelf && !garage.details_button_unregister.activeSelf);
        Assert.Equal("Repair", garage.details_block_reason.text);

        User.trucks.Clear();
        garage.openTrucksTab();
        Assert.True(garage.noTrucks.activeSelf);
    }

    [Fact]
    public void AutoRefill()
    {
        var truck = Garage(1);
        // Dropdown entry 2 must store autorefill 420 on the truck and in the world.
        garage.details_auto_refill.value = 2;
        garage.updateAutoRefill();
        Assert.True(Host.RunUntil(() => truck.autorefill == 420));
        Assert.Equal(420, (int)World("trucks_list", 1)["autorefill"]);
    }

    [Fact]
    public void SellTruck()
    {
        Garage(2);
        // The dialog quotes 65,000, and confirming adds exactly that amount and removes truck 2
        // everywhere.
        garage.sellAsk();
        Assert.Contains("65,000", Dialog());
        int money = User.company.money;
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => User.company.money == money + 65000));
        Assert.DoesNotContain(User.trucks, t => t.id == 2);
        Assert.Null(GameObject.Find("EachTruck-2"));
        Assert.Null(World("trucks_list", 2));
    }

    [Fact]
    public void SkipTruckBlock()
    {
        var truck = Garage(40);
        int vtp = User.me.diamonds;
        // Skipping truck 40's block costs 4 VTP, clears blocked_finish, frees mechanic 40 and
        // brings the sell button back.
        garage.skipTimeAsk();
        Assert.EndsWith("Price: 4 VTP", Dialog());
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => truck.blocked_finish == 0));
        Assert.Equal(vtp - 4, User.me.diamonds);
        Assert.Equal(0, User.mechanics.Find(m => m.id == 40).truck);
        Assert.True(garage.details_button_sell.activeSelf);
        Assert.Equal(0, (int)World("mechanics_list", 40)["truck"]);
    }

    [Fact]
    public void RegisterPlate()
    {
        var truck = Garage(4);
        int vtp = User.me.diamonds;
        Assert.True(garage.details_button_register.activeSelf);
        // Button 1 opens the custom plate panel. An empty plate and a random plate requested
        // during the tutorial must send nothing, which the still-empty world plate confirms after
        // one second. Tutorial is then reset to 1.
        garage.askWhichRegister();
        GameScene.Press("GeneralDialogPopupBtn1");
        Assert.True(garage.register_plate_panel.activeSelf);
        garage.registerCustomPlate();   // no plate typed: nothing is sent
        User.me.tutorial = 0;
        garage.getRandomPlate();        // no random plate during the tutorial
        User.me.tutorial = 1;
        Host.Run(1f);
        Assert.Equal("", (string)World("trucks_list", 4)["plate"]);

        garage.new_register_plate.text = "B-MY 1";
        // A typed plate costs 25 VTP and blocks the truck, with Registration given as the reason.
        garage.registerCustomPlate();
        Assert.True(Host.RunUntil(() => truck.plate == "B-MY 1"));
        Assert.Equal("Truck registered", GameScene.Toast("SuccessPopup"));
        Assert.Equal("B-MY 1", garage.register_plate.text);
        Assert.Equal(vtp - 25, User.me.diamonds);
        Assert.True(garage.details_button_skip_time.activeSelf && !garage.register_plate_panel.activeSelf);
        Assert.Equal("Registration", garage.details_block_reason.text);
    }

    [Fact]
    public void UnregisterPlate()
    {
        var truck = Garage(1);
        // Unregistering empties the plate on both sides, shows the blank plate pattern and brings
        // back the register button.
        garage.unregisterAsk();
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => truck.plate == ""));
        Assert.Equal("- -   - -   - - -", garage.register_plate.text);
        Assert.True(garage.details_button_register.activeSelf);
        Assert.Equal("", (string)World("trucks_list", 1)["plate"]);
    }

    [Fact]
    public void AssignDriver()
    {
        var truck = Garage(1);
        int vtp = User.me.diamonds;
        // On truck 1 the second slot is free, so the click lists fitting drivers. A resting driver
        // shows hurry up instead of select, and its skip costs 1 VTP. Assigning then links driver
        // 41 and truck 1 both ways and closes the panel.
        garage.clickOnDriver2();
        var rows = garage.available_drivers_parent.GetComponentsInChildren<eachSelectDriver>();
        Assert.Contains(rows, r => r.name.text == "Nina Hart");
        Assert.DoesNotContain(rows, r => r.name.text == "Jonas Berg");   // rated below the truck
        var resting = rows.Single(r => r.name.text == "Karl Stein");
        Assert.True(resting.hurryUpButton.activeSelf && !resting.selectButton.activeSelf);
        resting.skipTimeProceed();
        Assert.True(Host.RunUntil(() => resting.selectButton.activeSelf));
        Assert.Equal(vtp - 1, User.me.diamonds);

        resting.clickAssign();
        Assert.True(Host.RunUntil(() => truck.driver2 == 41));
        Assert.Equal(1, User.drivers.Find(d => d.id == 41).truck);
        Assert.False(garage.driversPanel.activeSelf);
        Assert.Equal("Driver assigned", GameScene.Toast("SuccessPopup"));
        Assert.Equal(41, (int)World("trucks_list", 1)["driver2"]);
    }

    [Fact]
    public void RemoveDriver()
    {
        var truck = Garage(3);
        // On truck 3 the second slot is taken, so the same click asks to remove driver 4 and keeps
        // driver1 at 3.
        garage.clickOnDriver2();
        Assert.Equal(labels.get_off_driver_ask, Dialog());
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => truck.driver2 == 0));
        Assert.Equal(3, truck.driver1);
        Assert.Equal(0, User.drivers.Find(d => d.id == 4).truck);
        Assert.Equal(0, (int)World("drivers_list", 4)["truck"]);
    }

    [Fact]
    public void AttachTrailer()
    {
        var truck = Garage(2);
        // Only trailers without a truck are listed; the blocked trailer 40 offers a paid skip.
        // Trailer 3 then links to truck 2 both ways and closes the panel.
        garage.clickOnTrailer();
        Assert.True(garage.trailersPanel.activeSelf);
        Assert.Equal(User.trailers.Count(t => t.truck_id == 0), garage.available_trailers_parent.GetComponentsInChildren<eachTrailer>().Length);
        TrailerRow(garage.available_trailers_parent, 40).clickButton();   // still blocked: a skip is offered
        Assert.Equal(labels.are_you_hurry, GameScene.Toast("GeneralDialogPopup"));

        TrailerRow(garage.available_trailers_parent, 3).clickButton();
        Assert.True(Host.RunUntil(() => truck.trailer_id == 3));
        Assert.Equal(2, User.trailers.Find(t => t.id == 3).truck_id);
        Assert.False(garage.trailersPanel.activeSelf);
        Assert.Equal(2, (int)World("trailers_list", 3)["truck_id"]);
    }

    [Fact]
    public void DetachTrailer()
    {
        var truck = Garage(1);
        // Truck 1 already pulls trailer 1, so clicking asks to detach it.
        garage.clickOnTrailer();
        Assert.Equal(labels.detach_trailer_ask, Dialog());
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => truck.trailer_id == 0));
        Assert.Equal(0, User.trailers.Find(t => t.id == 1).truck_id);
        Assert.Equal(0, (int)World("trailers_list", 1)["truck_id"]);
    }

    [Fact]
    public void TrailerList()
    {
        Trailers();
        Assert.Equal(User.trailers.Count, trailers.parent.GetComponentsInChildren<eachTrailer>().Length);
        var attached = TrailerRow(trailers.parent, 1);
        // Trailer 1 shows the attached mark with no button, while free trailer 3 offers SELL.
        Assert.True(attached.attached.gameObject.activeSelf && !attached.button.activeSelf);
        var free = TrailerRow(trailers.parent, 3);
        Assert.Equal("24" + labels.tUnit, free.weight.text);
        Assert.Equal("90 " + labels.vUnit, free.volume.text);
        Assert.Equal("33", free.europal.text);
        Assert.Equal("SELL", free.textButton.text);

        // Padding to 34 trailers gives pages of 30 and 4; the list is cleared afterwards, so the
        // padding needs no removal.
        var one = User.trailers[0];
        while (User.trailers.Count < 34) User.trailers.Add(one);
        trailers.refreshTrailersList();
        Assert.True(trailers.nextPage.activeSelf);
        trailers.next();
        Host.Frame();
        Assert.Equal(4, trailers.parent.GetComponentsInChildren<eachTrailer>().Length);
        trailers.prev();
        Host.Frame();
        Assert.Equal(30, trailers.parent.GetComponentsInChildren<eachTrailer>().Length);

        User.trailers.Clear();
        trailers.refreshTrailersList();
        Assert.True(trailers.noTrailers.activeSelf);
    }

    [Fact]
    public void BuyTrailer()
    {
        Trailers();
        // After opening the panel, reopening the tab and opening the panel again, the buy list
        // must hold exactly one row per catalog trailer.
        trailers.openBuyTrailerPanel();
        trailers.openTrailersTab();
        trailers.openBuyTrailerPanel();
        Host.Frame();
        Assert.Equal(_ENV.trailers.trailers.Count, trailers.buyParent.GetComponentsInChildren<eachTrailer>().Length);
        // Catalog trailer 2 costs 45,000, which is taken from the money; the new trailer is added
        // to User and to the world list.
        var frigo = TrailerRow(trailers.buyParent, 2);
        Assert.Equal("45,000 " + labels.currency, frigo.info.text);
        int money = User.company.money, n = User.trailers.Count;
        frigo.clickButton();
        Assert.True(Host.RunUntil(() => User.trailers.Count == n + 1));
        Assert.Equal("Refrigerated", User.trailers.Last().type_name);
        Assert.Equal(money - 45000, User.company.money);
        Assert.Equal(n + 1, ((JArray)Server.World["users"][0]["company"]["trailers_list"]).Count);
        trailers.closeBuyTrailerPanel();
        Assert.False(trailers.buyTrailerPanel.activeSelf);
    }

    [Fact]
    public void SellTrailer()
    {
        Trailers();
        int n = User.trailers.Count;
        // Free trailer 3 sells for 15,000. A frame passes before counting rows so the list can
        // rebuild.
        TrailerRow(trailers.parent, 3).clickButton();
        Assert.Contains("15,000", Dialog());
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => User.trailers.Count == n - 1));
        Assert.Null(User.trailers.Find(t => t.id == 3));
        Host.Frame();
        Assert.Equal(n - 1, trailers.parent.GetComponentsInChildren<eachTrailer>().Length);
        Assert.Null(World("trailers_list", 3));
    }

    [Fact]
    public void SkipTrailerBlock()
    {
        Trailers();
        int vtp = User.me.diamonds;
        var row = TrailerRow(trailers.parent, 40);
        // A blocked trailer reads HURRY UP, and its 1 VTP skip clears blocked_finish on both
        // sides.
        Assert.Equal("HURRY UP", row.textButton.text);
        row.clickButton();
        Assert.EndsWith("Price: 1 VTP", Dialog());
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(Host.RunUntil(() => User.trailers.Find(t => t.id == 40).blocked_finish == 0));
        Assert.Equal(vtp - 1, User.me.diamonds);
        Assert.Equal(0, (int)World("trailers_list", 40)["blocked_finish"]);
    }
}
