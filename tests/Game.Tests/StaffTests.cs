using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StaffTests
{
    /// <summary>
    /// Each read searches the live server world again for user 101, so assertions see state the
    /// server changed after a request; First throws if that user is missing.
    /// </summary>
    static JToken Me { get { return Server.World["users"].First(u => (int)u["id"] == 101); } }
    /// <summary>
    /// Returns null when no entry of that id is left in the named company list; the fire checks
    /// depend on this to prove the entry was removed server-side.
    /// </summary>
    static JToken Staff(string list, int id) { return Me["company"][list].FirstOrDefault(x => (int)x["id"] == id); }

    /// <summary>Logged in, in English, with the header and the tutorial of the Game scene; the screen T, its extra component E wired.</summary>
    static T Enter<T, E>() where T : MonoBehaviour where E : MonoBehaviour
    {
        // Setup order: login, English labels, header, tutorial, then the screen under test, so the
        // screen finds them all in place.
        Harness.StartLoggedIn();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        GameScene.Header();
        GameScene.Screen<Tutorial>();
        var s = GameScene.Screen<T>();
        // When E is T itself no second component is added; otherwise E goes on the screen's own
        // GameObject and is wired there, which is why the tests later fetch it with GetComponent.
        if (typeof(E) != typeof(T)) GameScene.Wire(s.gameObject.AddComponent<E>());
        // One frame runs before the screen is handed to the test.
        Host.Frame();
        return s;
    }

    [Fact]
    public void DriverListAndHire()
    {
        var s = Enter<HireDrivers, HireDrivers>();
        s.eachDriver = GameScene.Prefab<eachHireDrivers>();
        // Resets the static counter so the later check for exactly 1 hire does not depend on
        // earlier tests.
        Tutorial.hiredDrivers = 0;
        s.downloadDriversList();
        // The list arrives asynchronously, so the test polls until four rows exist instead of
        // checking at once.
        Assert.True(Host.RunUntil(() => s.parent.childCount == 4));
        var row = s.parent.GetChild(0).GetComponent<eachHireDrivers>();
        Assert.Equal("Eva Lang", row.name.text);
        // Wage text is amount, currency label, slash, day label, e.g. "1800 " + currency + "/" +
        // day.
        Assert.Equal("1800 " + labels.currency + "/" + labels.day, row.wage.text);

        row.hireDriver();
        Assert.True(GameScene.Shown("SuccessPopup", "Driver hired"));
        // The hired row leaves the list (4 rows to 3) and the spinner must be off again.
        Assert.True(Host.RunUntil(() => s.parent.childCount == 3 && !s.spinner.activeSelf));
        Assert.Equal("Eva Lang", User.drivers.Last().name);
        Assert.Equal("Eva Lang", (string)Me["company"]["drivers_list"].Last()["name"]);
        Assert.Equal(1, Tutorial.hiredDrivers);
        // Client and server last_driver need only agree within 2 either way.
        Assert.InRange(User.me.last_driver, (int)Me["last_driver"] - 2, (int)Me["last_driver"] + 2);

        // a refused list takes the spinner away again
        User.me.RUNNING_TOKEN = "expired";
        // With the token set to "expired" the server refuses the list.
        s.downloadDriversList();
        Assert.True(GameScene.Shown("WarningPopup", "Invalid session, please log in again"));
        Assert.False(s.spinner.activeSelf);
    }

    [Fact]
    public void MechanicListAndHire()
    {
        var s = Enter<HireMechanics, HireMechanics>();
        s.eachMechanic = GameScene.Prefab<eachHireMechanic>();
        s.downloadMechanicsList();
        Assert.True(Host.RunUntil(() => s.parent.childCount == 4));
        var row = s.parent.GetChild(0).GetComponent<eachHireMechanic>();
        Assert.Equal("Rita Sommer", row.name.text);

        row.hireMechanic();
        Assert.True(GameScene.Shown("SuccessPopup", "Mechanic hired"));
        Assert.True(Host.RunUntil(() => s.parent.childCount == 3 && !s.spinner.activeSelf));
        Assert.Equal("Rita Sommer", User.mechanics.Last().name);
        Assert.Equal("Rita Sommer", (string)Me["company"]["mechanics_list"].Last()["name"]);
        Assert.InRange(User.me.last_mechanic, (int)Me["last_mechanic"] - 2, (int)Me["last_mechanic"] + 2);
    }

    [Fact]
    public void HireDirectly()
    {
        var s = Enter<HireDirectly, updateDispatcher>();
        // The single button's text walks the player through the choices: gender prompt, then job
        // type, then rating, and only then the price.
        Assert.Equal(labels.gender_neselected, s.buttonText.text);
        s.selectGender("female");
        Assert.Equal(labels.job_type_neselected, s.buttonText.text);
        s.selectType("driver");
        Assert.Equal(labels.rating_neselected, s.buttonText.text);
        Assert.False(s.activeBtn.activeSelf);
        s.selectRating(3);
        // Rating 3 is priced at 40 VTP, and the hire drops diamonds to 260 on both client and
        // server.
        Assert.Equal(labels.hire + " - 40 VTP", s.buttonText.text);
        s.firstname.text = "Ada";
        s.surname.text = "Roe";
        s.hire();
        Assert.True(GameScene.Shown("SuccessPopup", "Driver hired"));
        Assert.Equal("Ada Roe", User.drivers.Last().name);
        Assert.Equal(260, User.me.diamonds);
        Assert.Equal(260, (int)Me["diamonds"]);

        Me["diamonds"] = 10;
        Me["clock"] = 9;
        s.selectType("mechanic");
        s.hire();
        Assert.True(GameScene.Shown("WarningPopup", "Not enough VTP"));
        Assert.True(Host.RunUntil(() => User.me.clock == 9));
        Assert.Equal(260, User.me.diamonds);
    }

    [Fact]
    public void HeadquarterDrivers()
    {
        var s = Enter<headquarter_drivers, headquarter_drivers_upgrades>();
        s.eachDriver = GameScene.Prefab<eachHiredDriver>();
        int seed = User.drivers.Count;
        // Pads the list to 31 drivers with ids 100 + i; a page holds 30, so page two shows exactly
        // one row.
        for (int i = seed; i < 31; i++) User.drivers.Add(new Store.Drivers { id = 100 + i, name = "Extra", gender = "m" });
        s.openDriversTab();
        Assert.Equal(30, s.parent.childCount);
        Assert.True(s.nextPage.activeSelf && !s.prevPage.activeSelf && !s.no_drivers.activeSelf);
        s.next();
        Host.Frame();
        Assert.Equal(1, s.parent.childCount);
        Assert.True(s.prevPage.activeSelf && !s.nextPage.activeSelf);
        // The padding is removed before paging back, so the rows rebuilt by prev come from the
        // seeded drivers only.
        User.drivers.RemoveRange(seed, 31 - seed);
        s.prev();
        Host.Frame();

        GameObject.Find("EachHiredDriver3").GetComponent<eachHiredDriver>().clickDetails();
        // Details are name, distance, wage, each on its own line with a trailing newline.
        Assert.Equal("Paul Roth\n120,000 " + labels.dUnit + "\n2000 " + labels.currency + "/" + labels.day + "\n", s.details_infos.text);
        // Alpha 255 marks a licence the driver holds; 60 is the dimmed look for one not held.
        Assert.Equal(255, ((Color32)s.details_fragile.color).a);
        Assert.Equal(60, ((Color32)s.details_danger.color).a);
        Assert.True(s.details_button_fire.activeSelf && !s.details_button_skip_time.activeSelf);

        // Driver 41 is blocked ("Resting"), so the details offer skip-time instead of fire.
        GameObject.Find("EachHiredDriver41").GetComponent<eachHiredDriver>().clickDetails();
        Assert.True(s.details_button_skip_time.activeSelf && !s.details_button_fire.activeSelf);
        Assert.Equal("Resting", s.details_block_reason.text);
        s.skipTimeAsk();
        // The %vtp% placeholder is filled with the price, 1 here.
        Assert.Equal(labels.pay_diamonds_speed_up_ask.Replace("%vtp%", "1"), GameObject.Find("DialogPopupMessage").GetComponent<Text>().text);
        GameScene.Press("OKGeneralDialogPopup");
        // Skipping costs that 1 diamond (300 to 299), and the block is cleared on the server.
        Assert.True(Host.RunUntil(() => User.me.diamonds == 299));
        Assert.Equal(299, (int)Me["diamonds"]);
        Assert.Equal(0, (int)Staff("drivers_list", 41)["blocked_finish"]);
        Assert.True(s.details_button_fire.activeSelf && !s.details_button_skip_time.activeSelf);

        s.fireAsk();
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(GameScene.Shown("SuccessPopup", "Driver fired"));
        Host.Frame();
        Assert.Null(User.drivers.Find(d => d.id == 41));
        Assert.Null(Staff("drivers_list", 41));
        // Firing removes one row, leaving seed - 1.
        Assert.Equal(seed - 1, s.parent.childCount);
    }

    [Fact]
    public void TrainDriver()
    {
        var s = Enter<headquarter_drivers, headquarter_drivers_upgrades>();
        var u = s.GetComponent<headquarter_drivers_upgrades>();
        var d = User.drivers.Find(x => x.id == 5);
        s.printDriverDetails(d);
        u.openUpgrades();
        Assert.True(u.buttMore.activeSelf);
        // Six more clocks can be bought for driver 5.
        Assert.Equal("6", u.moreClocksText.text);

        u.addClocks(6);
        u.upgradeDriver();
        // Buying 6 clocks and upgrading brings the driver to 30 clocks; one more run lets the
        // rating of 2 reach the server and both clock counts reach 0.
        Assert.True(Host.RunUntil(() => d.clocks == 30));
        Host.Run(1);
        Assert.Equal(2, (int)Staff("drivers_list", 5)["rating"]);
        Assert.Equal(0, User.me.clock);
        Assert.Equal(0, (int)Me["clock"]);

        u.licenseDriver("fragile");
        Assert.True(Host.RunUntil(() => d.fragile_license == 1));
        // The fragile licence lowers the driver's clocks from 30 to 20 and shows the skip-time
        // button.
        Assert.Equal(20, d.clocks);
        Assert.True(s.details_button_skip_time.activeSelf);
        Assert.Equal(255, ((Color32)s.details_fragile.color).a);

        // an earlier drivers screen's upgrade still runs: this tap sends nothing, and a later one works
        var earlier = _GLOBAL.online("upgradeDriver", _ENV.URL_LOGISTICS, null, "upgradeDriverWait");
        u.upgradeDriver();
        // The first tap during it must change nothing; once it finishes and a frame passes, the
        // next tap upgrades.
        Assert.True(Host.RunUntil(() => earlier.isDone));
        Host.Frame();
        u.upgradeDriver();
        Assert.True(Host.RunUntil(() => d.rating == 3));
        Assert.Equal(0, d.clocks);
        Assert.Equal(1800, d.wage);
        Assert.Equal(3, (int)Staff("drivers_list", 5)["rating"]);
        // Expected company money: 250000 less 50000 and 20000, i.e. 180000.
        Assert.Equal(250000 - 50000 - 20000, (int)Me["company"]["money"]);
    }

    [Fact]
    public void DriverUpgradeButtonsWithoutClocks()
    {
        var s = Enter<headquarter_drivers, headquarter_drivers_upgrades>();
        var u = s.GetComponent<headquarter_drivers_upgrades>();
        var d = User.drivers.Find(x => x.id == 5);
        // 29 driver clocks and no user clocks: one short of the 30 reached before the upgrade in
        // TrainDriver, so only the inactive button shows.
        d.clocks = 29;
        User.me.clock = 0;
        s.printDriverDetails(d);
        u.openUpgrades();
        Assert.True(u.buttInactive.activeSelf && !u.buttOneBig.activeSelf);
    }

    [Fact]
    public void ServiceMechanics()
    {
        var s = Enter<service_mechanics, service_mechanics_upgrades>();
        s.eachMechanic = GameScene.Prefab<eachHiredMechanic>();
        s.openMechanicsTab();
        // The seeded data gives four hired mechanics.
        Assert.Equal(4, s.parent.childCount);
        Assert.False(s.no_mechanics.activeSelf);

        GameObject.Find("EachHiredMechanic40").GetComponent<eachHiredMechanic>().clickDetails();
        Assert.True(s.details_button_skip_time.activeSelf && !s.details_button_fire.activeSelf);
        s.skipTimeAsk();
        GameScene.Press("OKGeneralDialogPopup");
        // The price is not fixed here; the test only requires client and server to lose the same
        // number of diamonds.
        Assert.True(Host.RunUntil(() => User.me.diamonds < 300));
        Assert.Equal(300 - User.me.diamonds, 300 - (int)Me["diamonds"]);
        Assert.Equal(0, User.trucks.Find(t => t.id == 40).blocked_finish);
        Assert.Equal(0, (int)Me["company"]["trucks_list"].First(t => (int)t["id"] == 40)["blocked_finish"]);
        // Skipping frees truck 40 and clears the mechanic's truck link.
        Assert.Equal(0, (int)Staff("mechanics_list", 40)["truck"]);
        Assert.True(s.details_button_fire.activeSelf && !s.details_button_skip_time.activeSelf);

        s.fireAsk();
        GameScene.Press("OKGeneralDialogPopup");
        Assert.True(GameScene.Shown("SuccessPopup", "Mechanic fired"));
        Host.Frame();
        Assert.Equal(3, s.parent.childCount);
        Assert.Null(Staff("mechanics_list", 40));

        // With an empty list, reopening the tab must show the no-mechanics placeholder.
        User.mechanics.Clear();
        s.closeMechanicsTab();
        s.openMechanicsTab();
        Assert.True(s.no_mechanics.activeSelf);
    }

    [Fact]
    public void TrainMechanic()
    {
        var s = Enter<service_mechanics, service_mechanics_upgrades>();
        var u = s.GetComponent<service_mechanics_upgrades>();
        var m = User.mechanics.Find(x => x.id == 2);
        s.printMechanicDetails(m);
        u.openUpgrades();
        Assert.True(u.buttMore.activeSelf);
        Assert.Equal("6", u.moreClocksText.text);

        u.addClocks(6);
        // Six bought clocks bring mechanic 2 to 40; the user's clock is spent on the server.
        Assert.True(Host.RunUntil(() => m.clocks == 40));
        Assert.Equal(0, (int)Me["clock"]);

        u.upgradeMechanic();
        Assert.True(Host.RunUntil(() => m.rating == 5));
        Assert.Equal(2500, m.wage);
        // At rating 5 the screen shows no further upgrades and an inactive button.
        Assert.True(u.no_upgrades.activeSelf && u.buttInactive.activeSelf);
        Assert.Equal(5, (int)Staff("mechanics_list", 2)["rating"]);
        Assert.True(s.details_button_skip_time.activeSelf);
    }
}
