/*
 * Tests the game's calls to the logic server: certificate pinning, creating, loading and saving a
 * game, collection counts, and how failed or unsuccessful replies are handled. Most tests run
 * against the loopback server that Game starts. Two helpers set up other endpoints: a self-signed
 * certificate for an https peer that must be refused, and an HttpListener that answers every
 * request with an error status. Utils.GameLogicServer is static and shared, so a test that
 * repoints it either restores Game.Url itself or relies on the next Game.Start to reset it.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using CommonUtils;
using GameProtobuf;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LogicServerTests
{
    /// <summary>
    /// Builds a throwaway 2048-bit RSA certificate valid for one day either side of now. It is
    /// reloaded from PFX bytes so the returned certificate keeps a private key SslStream can use
    /// after the first certificate and the key are disposed.
    /// </summary>
    static X509Certificate2 SelfSigned()
    {
        using RSA key = RSA.Create(2048);
        CertificateRequest request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        using X509Certificate2 cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
        return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null);
    }

    // Points the game at a loopback server answering every request with a GameMsg of Status Error.
    static HttpListener ErrorServer()
    {
        // The listener has a loopback prefix on a port that was free when probed.
        HttpListener listener = new HttpListener();
        string url = "http://127.0.0.1:" + Game.FreePort();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        // The loop has no exit of its own. Every request, whatever its path or body, gets the same
        // serialized GameMsg and the response is then closed.
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                context.Response.OutputStream.Write(new GameMsg { Status = GameStatus.Error }.ToByteArray());
                context.Response.Close();
            }
        });
        // Repointing the shared URL is what sends the game's requests to this listener. Callers
        // dispose the listener but leave the URL for the next Game.Start to replace.
        Utils.GameLogicServer = url;
        return listener;
    }

    [Fact]
    public void OnlyThePinnedCertificateIsTrusted()
    {
        // Reflection reaches the nonpublic pinning handler and its static key. This lets the test
        // give ValidateCertificate both the pinned bytes and the raw bytes of an unrelated
        // certificate.
        Type pin = typeof(Utils).Assembly.GetType("AcceptAllCertificatesSignedWithASpecificPublicKey");
        object handler = Activator.CreateInstance(pin, true);
        MethodInfo validate = pin.GetMethod("ValidateCertificate", BindingFlags.Instance | BindingFlags.NonPublic);
        byte[] pinned = Convert.FromBase64String((string)pin.GetField("PUB_KEY", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
        using X509Certificate2 other = SelfSigned();
        Assert.True((bool)validate.Invoke(handler, new object[] { pinned }));
        Assert.False((bool)validate.Invoke(handler, new object[] { other.RawData }));

        // An https server with the other certificate: the request fails before any reply is read.
        TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
        tcp.Start();
        Task.Run(async () =>
        {
            using TcpClient client = await tcp.AcceptTcpClientAsync();
            using SslStream ssl = new SslStream(client.GetStream());
            await ssl.AuthenticateAsServerAsync(other);
            await ssl.ReadAsync(new byte[4096]);
            await ssl.WriteAsync("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8.ToArray());
        });
        Game.Log.Clear();
        Utils.GameLogicServer = "https://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port;
        bool called = false;
        // The coroutine is pumped synchronously by calling MoveNext until it ends. Afterwards the
        // callback flag must still be false and SENT FAIL must be logged, so the failure path ran
        // instead of the reply callback.
        IEnumerator query = Utils.QueryGameLogicServer(null, "check-player", new byte[0], (p, m) => called = true);
        while (query.MoveNext())
        {
        }
        tcp.Stop();
        Utils.GameLogicServer = Game.Url;
        Assert.False(called);
        Assert.Contains("SENT FAIL", Game.Log);
    }

    [Fact]
    public void LoadIsEnabledOnlyOnceTheUserHasAGame()
    {
        string id = Guid.NewGuid().ToString("N");
        Game.Start(id);
        Game.Play("click LoginBtn");
        // Load is disabled for a user with no game. After that user creates one, signing in again
        // with the same id enables it.
        Assert.False(Game.Find<Button>("LoadGameBtn").interactable);
        Game.Play("click NewGameBtn", "click SelectBtn", "wait 1");
        Game.Start(id);
        Game.Play("click LoginBtn");
        Assert.True(Game.Find<Button>("LoadGameBtn").interactable);
    }

    [Fact]
    public void NewGameGetsTheWorldAndPlacesItsItems()
    {
        Player player = Game.NewGame();
        PlayerPackage pkg = player.playerPkg;
        // The package's player data carries the network player id and the first name given at
        // sign-in. Its world items must equal world.json parsed with the protobuf JSON parser.
        Assert.Equal(player.NetworkplayerId, pkg.PlayerData.Id);
        Assert.Equal("Ada", pkg.PlayerData.Name);
        Assert.Equal(JsonParser.Default.Parse<WorldItems>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json"))), pkg.WorldItems);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
        // Only items that have coordinates and whose scene is GameMain are spawned, so the sorted
        // indexes of the spawned WorldItem components must match this filtered list.
        var expected = pkg.WorldItems.List.Select((item, i) => (item, i))
            .Where(x => x.item.HasCoords && x.item.Transform.CurrentScene == "GameMain").Select(x => x.i);
        Assert.Equal(expected, UnityEngine.Object.FindObjectsOfType<global::WorldItem>().Select(w => w.ItemIndex).OrderBy(i => i));
    }

    [Fact]
    public void LoadBringsBackTheSavedGameAndAnUnknownUserKeepsNone()
    {
        Player player = Game.NewGame();
        Game.Play("click GameUIHelpBtn", "click SaveGameBtn");
        PlayerPackage saved = player.playerPkg;
        // Signing in again with the same id and loading gives a package equal to the saved one. An
        // unknown id then loads nothing, and its package stays null.
        Game.Start(player.NetworkplayerId);
        Game.Play("click LoginBtn", "click LoadGameBtn", "wait 1");
        Assert.Equal(saved, Game.Player.playerPkg);
        Assert.Contains("OnLoadGame Success!", Game.Log);

        Game.Start(Guid.NewGuid().ToString("N"));
        Game.Play("click LoginBtn");
        Game.Player.LoadGame();
        Assert.Null(Game.Player.playerPkg);
        Assert.DoesNotContain("OnLoadGame Success!", Game.Log);
    }

    [Fact]
    public void SaveSucceedsAndWithoutAGameNothingIsSent()
    {
        Game.NewGame();
        Game.Play("click GameUIHelpBtn", "click SaveGameBtn");
        Assert.Contains("Gamesave Success!", Game.Log);

        Game.Start(Guid.NewGuid().ToString("N"));
        Game.Play("click LoginBtn");
        Game.Log.Clear();
        // Without a game package, SaveGame and CheckCollections only log their own names and send
        // no request, so the log holds exactly those two lines.
        Game.Player.SaveGame();
        new Utils().CheckCollections(Game.Player);
        Assert.Equal(new[] { "SaveGame", "CheckCollections" }, Game.Log);
    }

    [Fact]
    public void CollectionsCountEachKindAndCarryTheFlagsOfFinishedOnes()
    {
        Player player = Game.NewGame();
        // Indexes of every item flagged as a collection, kept to solve whichever are still open
        // later on.
        int[] open = player.playerPkg.WorldItems.List.Select((item, i) => item.IsCollection ? i : -1).Where(i => i >= 0).ToArray();
        Game.Play("enter Hacktron", "key Return", "wait 1");
        string[] slots = { "UsbProgress", "EmailProgress", "CryptoProgress", "SmsProgress" };
        Assert.Equal(new[] { "0|1", "0|2", "0|2", "0|1" }, slots.Select(s => Game.TextOf(s)));

        // Answering the question sets collection type 10 to one of one, disabled, carrying its
        // flag, and counts toward the crypto label. Type 15 stays absent until every open
        // collection item is solved.
        Game.Play("click HackatronExitBtn", "enter question", "key Return", "click AnswerB");
        Collection news = player.playerPkg.Collections.List.Single(c => c.Type == 10);
        Assert.Equal((1ul, 1ul, false, "flag{fake_news_spotted}"), (news.Ammount, news.Total, news.Enabled, news.Flag));
        Assert.Equal("1|2", Game.TextOf("CryptoProgress"));
        Assert.DoesNotContain(player.playerPkg.Collections.List, c => c.Type == 15);

        foreach (int i in open.Where(i => !Game.Done(i)))
        {
            player.SetWorldItemByIndex(i);
        }
        // Once all are solved, each label reaches its total and a type 15 collection appears
        // holding the final flag.
        Assert.Equal(new[] { "1|1", "2|2", "2|2", "1|1" }, slots.Select(s => Game.TextOf(s)));
        Assert.Equal("flag{all_flags_captured}", player.playerPkg.Collections.List.Single(c => c.Type == 15).Flag);
    }

    [Fact]
    public void WithNoServerEveryCallLogsTheFailureAndChangesNothing()
    {
        Player player = Game.NewGame();
        PlayerPackage pkg = player.playerPkg;
        // The free port has nothing listening on it, so every request below fails to connect.
        Utils.GameLogicServer = "http://127.0.0.1:" + Game.FreePort();
        Game.Log.Clear();
        player.NetworkplayerExists = true;
        player.CheckPlayerExists();
        player.NewGame(0);
        player.LoadGame();
        player.SaveGame();
        new Utils().CheckCollections(player);
        Assert.True(player.NetworkplayerExists);
        Assert.Same(pkg, player.playerPkg);
        Assert.DoesNotContain(Game.Log, l => l.StartsWith("Gamesave"));
        // Each of the five calls logs SENT FAIL followed directly by "0", and the count of such
        // adjacent pairs must be five. The exists flag and the package object must stay as they
        // were.
        Assert.Equal(5, Enumerable.Range(1, Game.Log.Count - 1).Count(i => Game.Log[i - 1] == "SENT FAIL" && Game.Log[i] == "0"));
    }

    [Fact]
    public void AReplyThatIsNotSuccessFailsTheSaveAndChangesNothing()
    {
        Player player = Game.NewGame();
        PlayerPackage pkg = player.playerPkg;
        using HttpListener server = ErrorServer();
        Game.Play("click GameUIHelpBtn", "click SaveGameBtn");
        Assert.Contains("Gamesave Fail!", Game.Log);
        player.NewGame(0);
        new Utils().CheckCollections(player);
        Assert.Same(pkg, player.playerPkg);
        Assert.Equal("GameMain", SceneManager.GetActiveScene().name);
    }
}
