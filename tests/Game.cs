using System;
using System.IO;
using System.Linq;
using GameServerStub;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game as the player makes it: the server stand-in in this process on a free port,
/// a new data folder, the host names mapped to the server, and the first scene with Base.
/// </summary>
public sealed class Game : IDisposable
{
    static readonly string PatchCheckSum = ServerInfo.GetInit().PatchCheckSum;
    public readonly GameServer Server;
    public GameObject UI;

    public Game()
    {
        Engine.Echo = false;
        Engine.ProjectRoot = System.IO.Path.GetFullPath(typeof(Game).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
            .Cast<System.Reflection.AssemblyMetadataAttribute>().First(a => a.Key == "ProjectRoot").Value);
        Engine.Reset();
        // a fresh start, as in a new process: the game's helpers are made anew
        foreach (Type t in typeof(Base).Assembly.GetTypes())
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                t.BaseType.GetField("pInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        // a fresh start: the world map's message centre (asked at most once a minute) has not been asked yet
        WorldMap.m_ftLastMsgCenterTime = -3600f;
        Server = new GameServer(Path.Combine(Engine.ProjectRoot, "stubs", "GameServer"));
        int port = Server.Start(0);
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "dressup-test-" + Guid.NewGuid().ToString("N"));
        Engine.Hosts["game.example"] = "127.0.0.1:" + port;
        Engine.Hosts["res.example"] = "127.0.0.1:" + port;
        Engine.Device["account"] = "tester";
        Engine.Device["network"] = "wifi";
        ServerInfo.GetInit().PatchCheckSum = PatchCheckSum;
    }

    /// <summary>Starts the first scene, as stubs/Player does.</summary>
    public Game Start()
    {
        UI = Program.Start();
        return this;
    }

    public string Show(string path) { return Program.Show(Program.Find(path)); }
    public void Click(string path) { Program.Send(Program.Find(path), "OnClick", null); }
    public void Type(string path, string text) { Program.TypeText(Program.Find(path), text); }
    public string Text(string path) { return Program.Find(path).GetComponent<UILabel>().text; }

    /// <summary>Runs frames until the condition holds, then one more (for Start); fails the test after ten seconds.</summary>
    public void Until(Func<bool> condition, string what)
    {
        Assert.True(Engine.RunUntil(() => { try { return condition(); } catch (System.ArgumentException) { return false; } }, 10), "timed out waiting for " + what + "\n" + string.Join("\n", Engine.Log));
        Engine.Step(1f / 30f);
    }

    public void Dispose()
    {
        Engine.Reset();
        Server.Stop();
        if (Directory.Exists(Engine.DataPath)) Directory.Delete(Engine.DataPath, true);
    }
}
