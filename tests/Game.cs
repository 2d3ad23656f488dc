using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GameServerStub;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game as the player makes it: the server stand-in in this process on a free port,
/// a new data folder, the host names mapped to the server, and the first scene with Base.
/// </summary>
public sealed class Game : IDisposable
{
    public readonly GameServer Server;
    public GameObject UI;

    public Game()
    {
        Engine.Echo = false;
        Engine.ProjectRoot = Path.GetFullPath(typeof(Game).Assembly.GetCustomAttributes(typeof(AssemblyMetadataAttribute), false)
            .Cast<AssemblyMetadataAttribute>().First(a => a.Key == "ProjectRoot").Value);
        Engine.Reset();
        // a fresh start, as in a new process: the game's helpers are made anew and its statics hold their first values
        foreach (Type t in typeof(Base).Assembly.GetTypes())
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                SetStatic(t.BaseType, "pInstance", null);
        SetStatic(typeof(ServerInfo), "pInit", null);
        WorldMap.m_ftLastMsgCenterTime = -3600f;
        GameData.m_nCurPoint = 0;
        GameData.m_Avt = new AvtData();
        GameData.m_MessageCenter = new List<LadiesTidings>();
        GameData.m_PrizeCenter = new List<LaidesPrize>();
        GameData.m_nMessageMax = 0;
        GameData.m_nPrizeMax = 0;
        AttireBeautyWindow.mBeautyTheme = string.Empty;
        AttireBeautyWindow.mEndTime = DateTime.MinValue;
        AttireAbate.m_nAbate = 10;
        CommonData.bGet1v1TicketInfo = false;
        VipEntryWindow.m_nSrc = 0;
        SetStatic(typeof(VipEntryWindow), "m_nButtonIndex", 0);
        SetStatic(typeof(VipEntryWindow), "m_nVipLv", 1);
        SetStatic(typeof(OnLineGiftTime), "m_nCurGiftID", 0);
        SetStatic(typeof(OnLineGiftTime), "m_CurTime", new DateTime());
        Server = new GameServer(Path.Combine(Engine.ProjectRoot, "stubs", "GameServer"));
        int port = Server.Start(0);
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "dressup-test-" + Guid.NewGuid().ToString("N"));
        Engine.Hosts["game.example"] = "127.0.0.1:" + port;
        Engine.Hosts["res.example"] = "127.0.0.1:" + port;
        Engine.Device["account"] = "tester";
        Engine.Device["network"] = "wifi";
    }

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
    }

    /// <summary>A named player signs in and reaches the world map, the server's state seeded before the start.</summary>
    public static Game OnMap(Action<JObject> seed = null)
    {
        Game game = new Game();
        game.Server.State["name"] = "丽丽";
        if (seed != null) seed(game.Server.State);
        game.Start();
        game.Until(() => Shown("Panel-WorldMapWindow"), "the world map");
        return game;
    }

    /// <summary>A new player signs in and reaches the name screen.</summary>
    public static Game NameScreen()
    {
        Game game = new Game().Start();
        game.Until(() => Shown("Panel-UserName"), "the name screen");
        return game;
    }

    /// <summary>Whether the object at path is on screen: a window not made (or deleted) is not; inside a window the path must lead to an object.</summary>
    public static bool Shown(string path)
    {
        try { Program.Find(path.Split('/')[0]); }
        catch (ArgumentException) { return false; }
        return Program.Find(path).activeInHierarchy;
    }

    /// <summary>How many requests of the op the game has sent, from its request log.</summary>
    public static int Sent(int op)
    {
        lock (Engine.Log) return Engine.Log.Count(l => l.StartsWith("[HTTP_REQUEST::]") && Regex.IsMatch(l, "\"op\":" + op + "\\b"));
    }

    /// <summary>How many of the cloth the server holds for the player.</summary>
    public int Held(int cloth)
    {
        JToken c = Server.State["clothes"].FirstOrDefault(x => (int)x["id"] == cloth);
        return c == null ? 0 : (int)c["num"];
    }

    /// <summary>Starts the first scene, as stubs/Player does.</summary>
    public Game Start()
    {
        UI = Program.Start();
        return this;
    }

    public void Click(string path) { Program.Send(Program.Find(path), "OnClick", null); }
    public void Type(string path, string text) { Program.TypeText(Program.Find(path), text); }
    public string Text(string path) { return Program.Find(path).GetComponent<UILabel>().text; }

    /// <summary>Runs frames until the condition holds, then one more (for Start); fails the test after ten seconds.</summary>
    public void Until(Func<bool> condition, string what)
    {
        Assert.True(Engine.RunUntil(() => { try { return condition(); } catch (ArgumentException) { return false; } }, 10), "timed out waiting for " + what + "\n" + string.Join("\n", Engine.Log));
        Engine.Step(1f / 30f);
    }

    public void Dispose()
    {
        Engine.Reset();
        Server.Stop();
        if (Directory.Exists(Engine.DataPath)) Directory.Delete(Engine.DataPath, true);
    }
}
