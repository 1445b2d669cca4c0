/*
 * Drives the account screens of the game against the world data held by Server: choosing a company
 * name and headquarter city, settings and password rules, account reset, e-mail, avatar, quitting,
 * language and outside links. Each test builds the scene through Harness or Scene and calls the
 * screen methods a player's taps would reach. It then advances the host with Frame, Run or
 * RunUntil until the awaited state appears. Assertions check both the client's User data and the
 * account record read through Me, so a change must reach both sides to pass.
 */
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class AccountSetupTests
{
    /// <summary>
    /// The logged-in account's record in the server world, matched by username; First throws if
    /// Harness.User is not there. Tests write through it to set up a case (diamonds, e-mail) and
    /// read it to see what the server stored.
    /// </summary>
    static JObject Me { get { return (JObject)Server.World["users"].First(u => (string)u["username"] == Harness.User); } }

    /// <summary>
    /// A scene with no login, for tests that need no account: the host is reset, the game scene is
    /// built and "Game" is made the active scene.
    /// </summary>
    static void Scene()
    {
        Host.Reset();
        GameScene.Build();
        Host.SetActiveScene("Game");
    }

    /// <summary>
    /// Logs in, then applies the English labels, so assertions can compare English text and the
    /// labels fields.
    /// </summary>
    static void Enter()
    {
        Harness.StartLoggedIn();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
    }

    /// <summary>The company name and city picker popup, opened as the scene opens it.</summary>
    static selectCompanyName Picker()
    {
        var pre = GameScene.Prefab<selectCompanyName>();
        // The city panel sits on the popup prefab, with eachCity as its row prefab, and is wired
        // before the popup opens.
        var p = pre.AddComponent<SelectCityPanel>();
        p.eachCity = GameScene.Prefab<eachCity>();
        GameScene.Wire(p);
        pre.AddComponent<Ricimi.Popup>();
        // The popup is opened through its opener and given one frame before the live
        // selectCompanyName is looked up.
        GameScene.Opener(pre).OpenPopup();
        Host.Frame();
        return Object.FindObjectOfType<selectCompanyName>();
    }

    /// <summary>
    /// Row labels are sorted, so assertions do not depend on the order in which rows were made.
    /// </summary>
    static string[] Rows() { return Object.FindObjectsOfType<eachCity>().Select(r => r.name.text).OrderBy(t => t).ToArray(); }

    /// <summary>
    /// Single fails the test when no row, or more than one row, has this label; one frame runs
    /// after the row's select.
    /// </summary>
    static void Pick(string row) { Object.FindObjectsOfType<eachCity>().Single(r => r.name.text == row).select(); Host.Frame(); }

    /// <summary>
    /// A taken name brings the button back along with a warning. A free name is kept in companyName
    /// and switches the popup from the name step to the country list.
    /// </summary>
    [Fact]
    public void CheckCompanyName()
    {
        Enter();
        var s = Picker();
        s.name.text = "Elbe Freight";
        s.checkCompanyName();
        Assert.True(Host.RunUntil(() => s.button.activeSelf));
        Assert.Equal("Company name already taken", GameScene.Toast("WarningPopup"));

        s.name.text = "Blue Lines";
        s.checkCompanyName();
        Assert.True(Host.RunUntil(() => s.rootCity.activeSelf && !s.rootName.activeSelf));
        Assert.Equal("Blue Lines", selectCompanyName.companyName);
        Assert.Equal(new[] { "France", "Germany" }, Rows());
    }

    [Fact]
    public void ChooseCityMoveCompany()
    {
        Enter();
        var s = Picker();
        // companyName is set directly, skipping the name check, before the countries are printed.
        selectCompanyName.companyName = "Blue Lines";
        s.GetComponent<SelectCityPanel>().printAllCountries();
        Host.Frame();
        Pick("France");
        Assert.True(s.GetComponent<SelectCityPanel>().backButton.activeSelf);
        Assert.Equal(new[] { "Lyon (France)", "Marseille (France)", "Paris (France)" }, Rows());
        // The diamonds expected after the move: for example, 300 diamonds and a change_company_vtp
        // of 50 give 250.
        var vtp = User.me.diamonds - (int)Server.World["change_company_vtp"];
        Pick("Paris (France)");
        // s compares equal to null once the popup is gone.
        Assert.True(Host.RunUntil(() => s == null));
        Assert.Equal(new[] { "Blue Lines", "4", vtp + "" }, new[] { User.company.company_name, User.company.city_id + "", User.me.diamonds + "" });
        Assert.Equal(new[] { 4, 1 }, new[] { User.trucks.Single(t => t.id == 1).city, User.trucks.Single(t => t.id == 3).city });   // idle trucks follow, loaded ones stay
        Assert.Equal("Blue Lines", (string)Me["company"]["company_name"]);

        // too few VTP: the server refuses with code "close", the panel closes
        Me["diamonds"] = 100;
        s = Picker();
        s.GetComponent<SelectCityPanel>().printCities("Germany");
        Host.Frame();
        Pick("Hamburg (Germany)");
        Assert.True(Host.RunUntil(() => s == null));
        Assert.Equal("Not enough VTP to move the headquarter", GameScene.Toast("WarningPopup"));
        // The refused move leaves the headquarter in city 4, where the first move put it.
        Assert.Equal(4, User.company.city_id);
    }

    [Fact]
    public void FirstCompanySetup()
    {
        Harness.StartLoggedIn(() =>
        {
            Me["company"] = Server.World["new_user"]["company"].DeepClone();   // a new account: no company yet, tutorial at its start
            Me["tutorial"] = 0;
        });
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        // Captured to show that setting up the first company costs no diamonds, unlike the move in
        // ChooseCityMoveCompany.
        var vtp = User.me.diamonds;
        var map = GameScene.Screen<langCompanyMap>();
        var tutorial = GameScene.Screen<Tutorial>();
        GameScene.Screen<smallChat>();
        GameScene.Header();
        Host.Run(1);
        // With no company yet, a second passes without any tutorial child; after the setup,
        // exactly one appears.
        Assert.Equal(0, tutorial.parent.childCount);
        var s = Picker();
        selectCompanyName.companyName = "Blue Lines";
        s.GetComponent<SelectCityPanel>().printCities("France");
        Host.Frame();
        Pick("Paris (France)");
        Assert.True(Host.RunUntil(() => s == null));
        Assert.Equal(new[] { "Blue Lines", "4", vtp + "" }, new[] { User.company.company_name, User.company.city_id + "", User.me.diamonds + "" });
        // The map screen shows garage level 1 of 10 for the new company.
        Assert.Equal(labels.level + ": 1/10", map.garageLevel.text);
        Assert.Equal(1, tutorial.parent.childCount);
    }

    /// <summary>
    /// pass1 holds the current password, and pass2 and pass3 hold the new one twice. The sound
    /// slider's volume takes effect during saveSettings, before any frame runs, while the rest
    /// waits for the success toast.
    /// </summary>
    [Fact]
    public void Settings()
    {
        Enter();
        var s = GameScene.Screen<settings>();
        Host.Frame();
        Assert.Equal("trucker1@mail.test", s.email.text);
        s.sound.value = 0;
        s.email.text = "new@mail.test";
        s.pass1.text = Harness.Pass;
        s.pass2.text = s.pass3.text = "fresh5";
        s.saveSettings();
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Host.RunUntil(() => GameScene.Toast("SuccessPopup") == "SUCCESS"));
        // After saving, the client and the world record both hold the new e-mail and password, and
        // the pass2 field is cleared.
        Assert.Equal(new[] { "new@mail.test", "fresh5", "", "new@mail.test", "fresh5" },
            new[] { User.me.email, User.me.RUNNING_PASS, s.pass2.text, (string)Me["email"], (string)Me["password"] });
    }

    [Fact]
    public void SettingsPasswordChecks()
    {
        Enter();
        var s = GameScene.Screen<settings>();
        Host.Frame();
        // Three refusals: a wrong current password, two new passwords that differ, and a new
        // password of 3 characters against the 6 of the accepted "fresh5". Each warning is checked
        // without running a frame, and the spinner stays hidden.
        foreach (var (p1, p2, p3, shown) in new[] { ("wrong", "fresh5", "fresh5", labels.wrong_password),
            (Harness.Pass, "fresh5", "fresh6", labels.new_passwords_are_different), (Harness.Pass, "abc", "abc", labels.new_passwords_too_short) })
        {
            s.pass1.text = p1; s.pass2.text = p2; s.pass3.text = p3;
            s.saveSettings();
            Assert.Equal(shown, GameScene.Toast("WarningPopup"));
            Assert.False(s.saveSpinner.activeSelf);
        }
    }

    [Fact]
    public void ResetAccount()
    {
        Enter();
        var s = GameScene.Screen<settings>();
        Host.Frame();
        // Opening and cancelling swap the reset panel and the settings panel.
        s.openResetAccount();
        Assert.True(s.resetPanel.activeSelf && !s.settingsPanel.activeSelf);
        s.cancelResetAccount();
        Assert.True(!s.resetPanel.activeSelf && s.settingsPanel.activeSelf);
        s.openResetAccount();
        s.reset_account_password.text = "wrong";
        s.resetAccount();
        Assert.Equal(labels.wrong_password, GameScene.Toast("WarningPopup"));
        // A wrong password creates no waiting popup.
        Assert.Null(GameObject.Find("GeneralWaitingPopup(Clone)"));

        s.reset_account_password.text = Harness.Pass;
        s.resetAccount();
        Assert.True(Host.RunUntil(() => s.resetedPanel.activeSelf));
        // A reset leaves the account with a null company name in the world.
        Assert.Null((string)Me["company"]["company_name"]);
    }

    [Fact]
    public void SaveEmail()
    {
        Enter();
        Me["email"] = User.me.email = "";   // no e-mail yet
        var s = GameScene.Screen<saveEmail>();
        // Saving a first e-mail is expected to add 10 diamonds, both on the client and in the
        // world.
        var vtp = User.me.diamonds + 10;
        s.email.text = "mine@mail.test";
        s.sendEmail();
        Assert.True(Host.RunUntil(() => s == null));
        Assert.Equal(new[] { "mine@mail.test", vtp + "", "mine@mail.test", vtp + "" }, new[] { User.me.email, User.me.diamonds + "", (string)Me["email"], (string)Me["diamonds"] });
    }

    [Fact]
    public void ChangeAvatar()
    {
        Enter();
        // Made inactive, so the tile prefab is set before the screen activates and lays out its
        // tiles.
        var a = GameScene.Screen<avatars>(false);
        a.prefab = GameScene.Prefab<eachAvatar>();
        a.gameObject.SetActive(true);
        Host.Frame();
        var tiles = Object.FindObjectsOfType<eachAvatar>();
        Assert.Equal(Enumerable.Range(1, 9).Select(i => "m" + i), tiles.Select(t => t.raw));
        // The tile marked selected is m3, the avatar the account starts with.
        Assert.Equal("m3", tiles.Single(t => t.selected.enabled).raw);

        a.openTab2();
        Host.Frame();
        tiles = Object.FindObjectsOfType<eachAvatar>();
        Assert.Equal(Enumerable.Range(1, 9).Select(i => "f" + i), tiles.Select(t => t.raw));
        // tiles[1] is f2 in the order the tiles were found, as the assertion above checks.
        tiles[1].clickAvatar();
        Assert.True(Host.RunUntil(() => User.me.avatar == "f2"));
        Assert.Equal("f2", tiles.Single(t => t.selected.enabled).raw);
        Assert.Equal("f2", (string)Me["avatar"]);
    }

    [Fact]
    public void Quit()
    {
        Scene();
        GameScene.Screen<settings>(false).quitTheGame();
        Assert.True(Host.QuitCalled);
        Host.QuitCalled = false;
        GameScene.Screen<HeaderUI>(false).Quit();
        Assert.True(Host.QuitCalled);
    }

    [Fact]
    public void SwitchLanguage()
    {
        Scene();
        var s = GameScene.Screen<selectLang>(false);
        s.ro = s.gameObject.AddComponent<roLang>(); s.en = s.gameObject.AddComponent<enLang>(); s.it = s.gameObject.AddComponent<itLang>();
        s.es = s.gameObject.AddComponent<esLang>(); s.de = s.gameObject.AddComponent<deLang>();
        // An empty selection lets the screen choose when it activates; the test expects Romanian.
        selectLang.selected = "";
        s.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal("ro", selectLang.selected);
        Assert.Equal("Setari", labels.settings);

        s.apply("en");
        var caption = GameScene.Screen<langSettingsPanel>();
        Host.Frame();
        Assert.Equal("SETTINGS", caption.title.text);

        s.apply("es");
        s.apply("it");
        Assert.Equal("Impostazioni", labels.settings);
        // Applying es and then it leaves only Italian in force, down to the translated trailer
        // names.
        Assert.Equal("Frigorifero", labels._trailers.Find(t => t.text == "Frigo").trans);

        Host.SetActiveScene("Login");
        PlayerPrefs.SetInt("easyPassed", 1);
        // In the Login scene, the en component gets a wired labels component whose LOGIN_BUTTON
        // text apply fills.
        GameScene.Wire(s.en.lb = s.gameObject.AddComponent<labels>());
        s.apply("en");
        Assert.Equal("LOGIN", s.en.lb.LOGIN_BUTTON.text);
        Assert.Equal("Settings", labels.settings);
    }

    [Fact]
    public void FacebookPage()
    {
        Scene();
        var f = GameScene.Screen<openFacebook>();
        foreach (var lang in new[] { "ro", "it", "en" }) { selectLang.selected = lang; f.goToFacebook(); }
        // Romanian and Italian get pages of their own and English gets the page without a suffix,
        // in call order.
        Assert.Equal(new[] { "https://social.example/haulage-game-ro", "https://social.example/haulage-game-it", "https://social.example/haulage-game" }, Host.OpenedUrls);
    }

    [Fact]
    public void SupportTicket()
    {
        Scene();
        GameScene.Canvas.AddComponent<enLang>().applyGameLang();
        GameScene.Screen<HeaderUI>(false).askForTicket();
        Assert.Equal(labels.contact_us, GameScene.Toast("GeneralDialogPopup"));
        GameScene.Press("OKGeneralDialogPopup");
        // Pressing OK opens exactly one URL, the support ticket page.
        Assert.Equal("https://helpdesk.example/support/tickets/new", Host.OpenedUrls.Single());
    }
}
