/*
 * Drives the sign-in flow end to end: the loading bar, the login button with a given user id or
 * with none, the logic server address, client and player creation, connection loss and quitting.
 * Most tests begin with Game.Start, drive input through Game.Play, then check scene names, the
 * local player's synced fields and lines in Game.Log. One test instead runs the built Example.dll
 * as a separate process to read its console.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SignInTests
{
    [Fact]
    public void LoadingFillsTheBarThenShowsTheMainScreen()
    {
        // Host.Reset comes before Program.Start so the loading screen is checked from its first
        // frame, with the bar short of full and no main screen yet.
        Host.Reset();
        Program.Start();
        Image fill = Game.Find<Image>("LoadingFill");
        Assert.True(fill.fillAmount < 1f);
        Assert.Null(GameObject.Find("MainScreen"));
        // Within four simulated seconds the bar fills, the main screen appears and the loading
        // object is gone.
        Program.Run(4f);
        Assert.Equal(1f, fill.fillAmount);
        Assert.NotNull(GameObject.Find("MainScreen"));
        Assert.Null(GameObject.Find("Loading"));
    }

    [Fact]
    public void SignInStartsTheClientWithTheFacebookUser()
    {
        // The id given to Game.Start comes back as the player's synced id and in the CLIENT
        // CREATED log line, next to the name Ada.
        Game.Start("4242");
        Image logo = Game.Find<Image>("FbLogo");
        Game.Play("click LoginBtn");
        Assert.Equal(1f, logo.color.a);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(Game.Player.isLocalPlayer);
        Assert.Equal("Ada", Game.Player.NetworkplayerName);
        Assert.Equal("4242", Game.Player.NetworkplayerId);
        Assert.Contains("CLIENT CREATED: Ada,4242", Game.Log);
    }

    [Fact]
    public void NoUserCancelsTheLoginAndStartsNoClient()
    {
        // A null id makes the login report a cancel, so no client connection exists and the scene
        // stays Logon.
        Game.Start(null);
        Game.Play("click LoginBtn");
        Assert.Contains("User cancelled login", Game.Log);
        Assert.Null(NetworkClient.connection);
        Assert.Equal("Logon", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ServerStartTakesTheLogicServerFromTheCommandLine()
    {
        string example = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Example.dll");
        // Example.dll is looked up beside the test assembly and started as its own process with a
        // LOGICSERVER argument, so its command-line handling is checked apart from the in-process
        // game.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", $"\"{example}\" LOGICSERVER http://127.0.0.1:9/game")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process game = Process.Start(start);
        game.StandardInput.WriteLine("quit");
        // Reading all output before WaitForExit keeps the child from blocking on a full output
        // pipe.
        string output = game.StandardOutput.ReadToEnd();
        game.WaitForExit();
        // Lines are split on newline and trimmed so a trailing carriage return cannot spoil the
        // exact match.
        Assert.Contains("http://127.0.0.1:9/game", output.Split('\n').Select(l => l.Trim()));

        // Started in process without that argument, the first logged line beginning with http is
        // the default address.
        Game.Start("1");
        Assert.Equal("https://gamelogic.example", Game.Log.First(l => l.StartsWith("http")));
    }

    [Fact]
    public void ConnectingWithoutAUserCreatesTheTesterPlayer()
    {
        Game.Start("1");
        // StartClient is called directly rather than through the login button, so no user is set
        // and the player falls back to the TESTER name and id.
        Object.FindObjectOfType<LogonNetworkManager>().StartClient();
        Program.Run(0.5f);
        Assert.Equal("TESTER", Game.Player.NetworkplayerName);
        Assert.Equal("10000000000000001", Game.Player.NetworkplayerId);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AHostWithNoServerLosesTheConnection()
    {
        Game.Start("4242");
        // The .invalid name cannot resolve, so the client text reports the lost connection and no
        // identity is attached; the ?. covers a connection that is already null.
        Game.Play("type Hostname nohost.invalid", "click LoginBtn");
        Assert.Equal("Connection0 Lost!", Game.TextOf("ClientText"));
        Assert.Null(NetworkClient.connection?.identity);
    }

    [Fact]
    public void QuitLogsTheDisconnectAndDestroysThePlayer()
    {
        Game.Start("4242");
        Game.Play("click LoginBtn");
        GameObject player = Game.Player.gameObject;
        Game.Play("quit");
        Assert.Contains("SERVER CLIENT DISCONNECT Ada,4242", Game.Log);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this shows the
        // player object was destroyed on quit.
        Assert.True(player == null);

        // A client that leaves before it has a player.
        Assert.Null(Record.Exception(() => Object.FindObjectOfType<LogonNetworkManager>().OnServerDisconnect(new NetworkConnection(1))));
    }
}
