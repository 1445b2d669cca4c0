using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the server stand-in, builds the Login scene, and logs the seed's player into world 1.
/// </summary>
public static class Harness
{
    public const string User = "trucker1", Pass = "secret1";
    public static loginLogic Login;
    public static selectServer Servers;

    /// <summary>A fresh world and the Login scene: the Canvas with loginLogic and selectServer, and the messages.</summary>
    public static void StartLogin()
    {
        Host.Reset();
        _ENV.setServer(Server.Start());
        global::User.me = null;
        loginLogic.loggedIn = false;
        Host.SceneBuilders["Game"] = GameScene.Build;
        Host.SetActiveScene("Login");
        GameScene.Build();
        GameScene.Wire(Login = GameScene.Canvas.AddComponent<loginLogic>());
        GameScene.Wire(Servers = GameScene.Canvas.AddComponent<selectServer>());
        Servers.serversPanel.SetActive(false);
        Host.Frame();
    }

    /// <summary>Types the username and password and presses Login; true once the world list shows.</summary>
    public static bool LogIn(string user = User, string pass = Pass)
    {
        Login.username.text = user;
        Login.password.text = pass;
        Login.sendLogin();
        return LoggedIn();
    }

    public static bool LoggedIn()
    {
        return Host.RunUntil(() => Servers.serversPanel.activeSelf);
    }

    /// <summary>Logs in (after a change to the fresh world, if any) and enters the first world; returns once the Game scene is built, with User.me set.</summary>
    public static void StartLoggedIn(System.Action tweak = null)
    {
        StartLogin();
        tweak?.Invoke();
        if (!LogIn()) throw new System.Exception("login failed");
        Servers.enterWorld();
        if (!Host.RunUntil(() => SceneManager.GetActiveScene().name == "Game")) throw new System.Exception("world not entered");
        Host.Frame();
    }
}
