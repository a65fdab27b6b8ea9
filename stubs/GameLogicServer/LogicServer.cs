// Stand-in for the game logic server, a game's server that can't be had: POST /<endpoint> with
// protobuf bodies, GameMsg replies, player packages kept in memory by PlayerData.Id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Google.Protobuf;
using GameProtobuf;

public static class LogicServer
{
    static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine($"Logic server listening on http://127.0.0.1:{args[0]}/");
        Task.Delay(-1).Wait();
    }

    /// <summary>Listens on http://127.0.0.1:port/ with its own empty store; Stop or Close ends it.</summary>
    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        var store = new Dictionary<string, PlayerPackage>();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await listener.GetContextAsync(); } catch { break; }
                try
                {
                    var body = new MemoryStream();
                    ctx.Request.InputStream.CopyTo(body);
                    byte[] reply = Reply(ctx.Request.Url.AbsolutePath.Trim('/'), body.ToArray(), store);
                    if (reply == null) ctx.Response.StatusCode = 404;
                    else ctx.Response.OutputStream.Write(reply);
                }
                catch (Exception) { ctx.Response.StatusCode = 400; }
                ctx.Response.Close();
            }
        });
        return listener;
    }

    static byte[] Reply(string endpoint, byte[] body, Dictionary<string, PlayerPackage> store)
    {
        switch (endpoint)
        {
            case "check-player":
                return Status(store.ContainsKey(PlayerData.Parser.ParseFrom(body).Id) ? GameStatus.Exists : GameStatus.Empty);
            case "new-player":
                var p = PlayerData.Parser.ParseFrom(body);
                var world = JsonParser.Default.Parse<WorldItems>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "world.json")));
                return Keep(store, new PlayerPackage { PlayerData = new PlayerData { Id = p.Id, Name = p.Name, Prefab = p.Prefab, Transform = new Transform() }, WorldItems = world });
            case "load-game":
                return store.TryGetValue(PlayerData.Parser.ParseFrom(body).Id, out var pkg) ? Package(pkg) : Status(GameStatus.Error);
            case "save-game":
            case "check-collections":
                return Keep(store, PlayerPackage.Parser.ParseFrom(GameMsg.Parser.ParseFrom(body).Data));
            default:
                return null;
        }
    }

    static byte[] Status(GameStatus status) => new GameMsg { Status = status }.ToByteArray();

    static byte[] Package(PlayerPackage pkg) =>
        new GameMsg { Status = GameStatus.Success, Type = GameMsg.Types.GameType.Package, Data = pkg.ToByteString() }.ToByteArray();

    static byte[] Keep(Dictionary<string, PlayerPackage> store, PlayerPackage pkg)
    {
        pkg.Collections = Compute(pkg.WorldItems ?? new WorldItems());
        store[pkg.PlayerData.Id] = pkg;
        return Package(pkg);
    }

    /// <summary>
    /// One Collection per kind with IsCollection items: Total = their count, Ammount = the disabled
    /// (done) ones; when all are done it is disabled and carries the items' Flag. When every one is
    /// done, a Collection of Type 15 carries the Flag of the world's Type 15 item.
    /// </summary>
    static Collections Compute(WorldItems world)
    {
        var result = new Collections();
        foreach (var kind in world.List.Where(i => i.IsCollection).GroupBy(i => i.Type).OrderBy(g => g.Key))
        {
            ulong total = (ulong)kind.Count(), done = (ulong)kind.Count(i => !i.Enabled);
            result.List.Add(new Collection { Type = kind.Key, Total = total, Ammount = done, Enabled = done < total,
                Flag = done < total ? "" : kind.Select(i => i.Flag).FirstOrDefault(f => f != "") ?? "" });
        }
        if (result.List.Count > 0 && result.List.All(c => !c.Enabled))
        {
            ulong n = (ulong)result.List.Count;
            result.List.Add(new Collection { Type = 15, Total = n, Ammount = n, Flag = world.List.FirstOrDefault(i => i.Type == 15)?.Flag ?? "" });
        }
        return result;
    }
}
