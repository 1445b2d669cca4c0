/*
 * Drives the login scene through Harness, Host and GameScene. Each test starts from a fresh login
 * screen, fills UI fields or wires screens by hand, and calls the handler a button would call. It
 * then checks the resulting UI together with the global User, _ENV and PlayerPrefs values.
 * Host.RunUntil returns whether its condition came true, so most waits sit inside Assert.True.
 * Popups for multi-step flows are built from prefabs and linked with openers first, because each
 * step opens the next one itself.
 */
using Ricimi;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginTests
{
    [Fact]
    public void LogInAndPickWorld()
    {
        Harness.StartLogin();
        // With remember on, a successful login is expected to store the password in PlayerPrefs
        // under "password", which the check after it reads.
        Harness.Login.remember.isOn = true;
        Assert.True(Harness.LogIn());
        Assert.Equal("secret1", PlayerPrefs.GetString("password"));
        Assert.Equal(new[] { "Europe 1 (2)", "Europe 2 (0)" }, Harness.Servers.worlds.options.ConvertAll(o => o.text));
        Harness.Servers.enterWorld();
        // The checks below run only once the Game scene is active, by which point the user,
        // company, truck lists and world catalogs are expected to be filled.
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Game"));
        Assert.Equal("trucker1", User.me.username);
        Assert.Equal("token101", User.me.RUNNING_TOKEN);
        Assert.Equal(5, User.me.level);
        Assert.NotEmpty(User.company.company_name);
        Assert.NotEmpty(User.trucks);
        Assert.NotEmpty(_ENV.cities.cities);
        Assert.NotEmpty(_ENV.trucks.trucks);
        Assert.Equal(new[] { 10, 20, 30 }, _ENV.licenses_clocks);
        Assert.Equal(0.9f, _ENV.service_upgrades[1]);
        Assert.Equal(_ENV.SERVER + "1/map/", _ENV.URL_MAP);
    }

    [Fact]
    public void WrongPasswordShowsServerMessage()
    {
        Harness.StartLogin();
        Harness.Login.username.text = Harness.User;
        Harness.Login.password.text = "nope";
        // A wrong password must leave the player at login: the server's message appears as a
        // warning toast, the world list stays hidden, the scene stays Login and User.me stays
        // null.
        Harness.Login.sendLogin();
        Assert.True(Host.RunUntil(() => GameScene.Toast("WarningPopup") != null));
        Assert.Equal("Wrong username or password", GameScene.Toast("WarningPopup"));
        Assert.False(Harness.Servers.serversPanel.activeSelf);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Null(User.me);
    }

    [Fact]
    public void RegisterThenLoggedIn()
    {
        Harness.StartLogin();
        var r = GameScene.Screen<registerLogic>();
        // registerLogic is given its ui before sending because it hides the register button while
        // the request runs and shows it again afterwards, as the next checks show.
        r.ui = GameScene.Screen<registerUI>();
        r.username.text = "trucker1"; r.email.text = "a@b.test"; r.password.text = r.password_confirm.text = "pw123";
        r.sendRegister();
        Assert.False(r.ui.registerButton.activeSelf);
        // The first attempt reuses the existing name trucker1, so the server rejects it; the wait
        // ends when the button returns, and the toast then holds the server's reason.
        Host.RunUntil(() => r.ui.registerButton.activeSelf);
        Assert.Equal("Username already taken", GameScene.Toast("WarningPopup"));

        r.username.text = "newbie";
        r.sendRegister();
        Assert.True(Harness.LoggedIn());
        Assert.Equal("newbie", User.me.username);
    }

    [Fact]
    public void QuickAccountInThreeSteps()
    {
        Harness.StartLogin();
        // Each quick-account step is a popup prefab whose component holds an opener for the next
        // step, so the chain is built backwards from step three, and Harness.Servers.easy1 opens
        // step one.
        var e3 = GameScene.Prefab<easy3>(); e3.AddComponent<Popup>();
        var e2 = GameScene.Prefab<easy2>(); e2.AddComponent<Popup>(); e2.GetComponent<easy2>().easy3 = GameScene.Opener(e3);
        var e1 = GameScene.Prefab<easy1>(); e1.AddComponent<Popup>(); e1.GetComponent<easy1>().easy2 = GameScene.Opener(e2);
        Harness.Servers.easy1 = GameScene.Opener(e1);
        var lang = GameScene.Screen<selectLang>();
        GameScene.Wire((lang.en = lang.gameObject.AddComponent<enLang>()).lb = lang.gameObject.AddComponent<labels>());
        lang.apply("en");
        Host.Frame();

        GameObject.Find("easy1(Clone)").GetComponent<easy1>().createNew();
        Host.Frame();
        var step2 = GameObject.Find("easy2(Clone)").GetComponent<easy2>();
        step2.user.text = "quick1";
        step2.nextEasy();
        Assert.True(Host.RunUntil(() => GameObject.Find("easy3(Clone)") != null));
        var step3 = GameObject.Find("easy3(Clone)").GetComponent<easy3>();
        // abc12 and abc13 differ, so step three must refuse with the different-passwords warning;
        // once the passwords match, the account is created and abc12 becomes the running password.
        step3.pass1.text = "abc12"; step3.pass2.text = "abc13";
        step3.nextEasy();
        Assert.Equal(labels.new_passwords_are_different, GameScene.Toast("WarningPopup"));

        step3.pass2.text = "abc12";
        step3.nextEasy();
        Assert.True(Harness.LoggedIn());
        Assert.Equal("quick1", User.me.username);
        Assert.Equal("abc12", User.me.RUNNING_PASS);
    }

    [Fact]
    public void OneFieldQuickRegister()
    {
        Harness.StartLogin();
        var f = GameScene.Screen<fastRegisterLogic>();
        f.ui = GameScene.Screen<registerUI>();
        f.username.text = "solo1";
        f.sendRegister();
        Assert.True(Harness.LoggedIn());
        Assert.Equal("solo1", User.me.username);
    }

    [Fact]
    public void EnterSubmitsLoginForm()
    {
        Harness.StartLogin();
        GameScene.Screen<sendEnter>().login = Harness.Login;
        Harness.Login.username.text = Harness.User;
        Harness.Login.password.text = Harness.Pass;
        // Return is queued as a pressed key and two frames are run; exactly one waiting popup
        // shows the form was submitted once.
        Input.keysDown.Add(KeyCode.Return);
        Host.Frame();
        Host.Frame();
        Assert.Single(Object.FindObjectsOfType<Popup>(), p => p.name == "GeneralWaitingPopup(Clone)");
        Assert.True(Harness.LoggedIn());
        Assert.Equal("trucker1", User.me.username);
    }

    [Fact]
    public void ChooseLanguageOnLogin()
    {
        Harness.StartLogin();
        PlayerPrefs.SetInt("easyPassed", 1);
        var lang = GameScene.Screen<selectLang>();
        // The ro and en components share one labels instance, so each apply rewrites the same
        // LOGIN_BUTTON text, as the two checks below show.
        GameScene.Wire((lang.ro = lang.gameObject.AddComponent<roLang>()).lb = lang.gameObject.AddComponent<labels>());
        (lang.en = lang.gameObject.AddComponent<enLang>()).lb = lang.ro.lb;
        lang.apply("ro");
        Assert.Equal("AUTENTIFICA", lang.ro.lb.LOGIN_BUTTON.text);
        lang.apply("en");
        Assert.Equal("LOGIN", lang.ro.lb.LOGIN_BUTTON.text);
        var captions = GameScene.Screen<langLogin>();
        Host.Frame();
        Assert.Equal("Username", captions.username.text);
    }
}
