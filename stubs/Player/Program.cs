// Stand-in for the Unity player: creates the first scene (UI, tag "UI", with Base; GameData), runs frames,
// and takes typed commands on standard input: show [PATH], click PATH, press PATH true|false,
// drag PATH X Y, input PATH TEXT, wait SECONDS, quit. PATH is the object path under UI; a step
// NAME#N picks the n-th child of that name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class Program
{
    static GameObject ui;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string settings = args.Length > 0 ? args[0] : Path.Combine(Engine.ProjectRoot, "stubs", "Player", "settings.json");
        Configure(JObject.Parse(File.ReadAllText(settings)));
        Start();

        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        DateTime waitUntil = DateTime.MinValue;
        while (true)
        {
            string cmd;
            if (DateTime.Now >= waitUntil && commands.TryTake(out cmd))
            {
                if (cmd.Trim() == "quit") break;
                try { waitUntil = Execute(cmd.Trim()); }
                catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
                Console.Out.Flush();
                continue;
            }
            Engine.Step(1f / 30f);
            Thread.Sleep(33);
        }
        return 0;
    }

    /// <summary>Applies the player's settings: data folder, host names mapped to this machine, the device's account and network.</summary>
    public static void Configure(JObject s)
    {
        string data = (string)s["dataPath"] ?? "stubs/Player/data";
        Engine.DataPath = Path.IsPathRooted(data) ? data : Path.Combine(Engine.ProjectRoot, data);
        foreach (JProperty p in (s["hosts"] as JObject ?? new JObject()).Properties()) Engine.Hosts[p.Name] = (string)p.Value;
        foreach (JProperty p in (s["device"] as JObject ?? new JObject()).Properties()) Engine.Device[p.Name] = (string)p.Value;
    }

    /// <summary>The first scene: UI, tagged "UI", with Base, and GameData (tag "GameData") with the system settings.</summary>
    public static GameObject Start()
    {
        ui = new GameObject("UI");
        ui.tag = "UI";
        ui.AddComponent<Base>();
        GameObject gameData = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GameData"));
        gameData.name = "GameData";
        return ui;
    }

    static DateTime Execute(string cmd)
    {
        string[] parts = cmd.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return DateTime.MinValue;
        Console.WriteLine("> " + cmd);
        switch (parts[0])
        {
            case "show":
                Console.Write(Show(parts.Length > 1 ? Find(cmd.Substring(5).Trim()) : ui));
                break;
            case "click":
                Send(Find(cmd.Substring(6).Trim()), "OnClick", null);
                break;
            case "press":
                Send(Find(parts[1]), "OnPress", bool.Parse(parts[2]));
                break;
            case "drag":
                string[] xy = parts[2].Split(' ');
                Send(Find(parts[1]), "OnDrag", new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                break;
            case "input":
                TypeText(Find(parts[1]), parts.Length > 2 ? parts[2] : "");
                break;
            case "wait":
                return DateTime.Now.AddSeconds(double.Parse(parts[1], CultureInfo.InvariantCulture));
            default:
                Console.WriteLine("! unknown command " + parts[0]);
                break;
        }
        return DateTime.MinValue;
    }

    /// <summary>The object at path under UI; a step NAME#N picks the n-th child of that name (rows copied at run time share one).</summary>
    public static GameObject Find(string path)
    {
        Transform t = ui.transform;
        foreach (string step in path.Split('/'))
        {
            int hash = step.LastIndexOf('#'), n;
            if (hash > 0 && int.TryParse(step.Substring(hash + 1), out n))
                t = t.Cast<Transform>().Where(c => c.name == step.Substring(0, hash)).ElementAtOrDefault(n - 1);
            else
                t = t.Find(step);
            if (t == null) throw new ArgumentException("no object at " + path);
        }
        return t.gameObject;
    }

    /// <summary>An NGUI event as UICamera delivers it: a message to the object's scripts.</summary>
    public static void Send(GameObject go, string method, object value)
    {
        if (!go.activeInHierarchy) throw new ArgumentException(go.name + " is not active");
        Collider collider = go.GetComponent<Collider>();
        if (collider != null && !collider.enabled) throw new ArgumentException(go.name + " takes no clicks");
        go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Types text into the object's UIInput, else its label.</summary>
    public static void TypeText(GameObject go, string text)
    {
        UIInput input = go.GetComponent<UIInput>();
        if (input != null) input.value = text;
        else go.GetComponent<UILabel>().text = text;
    }

    /// <summary>The active objects under go, one a line, with each label's text, sprite and texture name.</summary>
    public static string Show(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        Show(go, 0, sb);
        return sb.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled) sb.Append(" \"").Append(label.text).Append('"');
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled) sb.Append(" sprite:").Append(sprite.spriteName);
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null && texture.enabled && texture.mainTexture != null) sb.Append(" texture:").Append(texture.mainTexture.name);
        sb.Append('\n');
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, sb);
    }
}
