extern alias server;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using CommonUtils;
using Facebook.Unity;
using Mirror;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as a user of the example program does: its scenes, its typed commands, and the
// logic server stand-in listening on a free loopback port.
public static class Game
{
    public static readonly string Url;
    public static readonly List<string> Log = new List<string>();

    static Game()
    {
        int port = FreePort();
        server::LogicServer.Start(port);
        Url = "http://127.0.0.1:" + port;
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>A fresh game at the sign-in screen, the server side started, pointed at the stand-in.</summary>
    public static void Start(string userId)
    {
        Host.Reset();
        Log.Clear();
        FB.Args = userId == null ? new string[0] : new[] { "FBUSERID", userId, "FBFIRSTNAME", "Ada" };
        Program.Start();
        Utils.GameLogicServer = Url;
        Play("wait 4");
    }

    /// <summary>Signs in a new user (a fresh id each time) and starts a new game in GameMain.</summary>
    public static Player NewGame()
    {
        Start(System.Guid.NewGuid().ToString("N"));
        Play("click LoginBtn", "click NewGameBtn", "click SelectBtn", "wait 1");
        return Player;
    }

    public static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    public static Player Player => NetworkClient.connection?.identity?.GetComponent<Player>();

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static string TextOf(string name) => Find<UnityEngine.UI.Text>(name).text;

    public static bool Done(int index) => !Player.playerPkg.WorldItems.List[index].Enabled;

    public static InventoryManager Inventory => GameUIManager.Instance.InventoryMenu.GetComponent<InventoryManager>();
}
