// Stand-in for the Unity player's services on Android: Time, Debug, Application, PlayerPrefs,
// attributes and exceptions. PlayerPrefs keeps a file in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Log lines go to Engine.Log, and paths, settings and device facts come from Engine.
    /// </summary>
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string line = kind + message;
            lock (Engine.Log) Engine.Log.Add(line);
            if (Engine.Echo) Console.Error.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception ex) { Write("Exception: ", ex); }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Fixed values: the stub always reports a non-editor Android player, whatever it runs on.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath.Replace('\\', '/'); } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.ProjectRoot, "Assets", "StreamingAssets").Replace('\\', '/'); } }
        public static NetworkReachability internetReachability
        {
            get
            {
                string kind;
                Engine.Device.TryGetValue("network", out kind);
                return kind == "mobile" ? NetworkReachability.ReachableViaCarrierDataNetwork
                    : kind == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        /// <summary>
        /// Only logs the request; Unity loads the scene.
        /// </summary>
        public static void LoadLevel(int index) { Debug.Log("Application.LoadLevel " + index); }
        public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation { isDone = true }; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, object>();
                return values;
            }
        }
        internal static void Reload() { values = null; }
        static object Get(string key) { object v; return Values.TryGetValue(key, out v) ? v : null; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { object v = Get(key); return v == null ? def : Convert.ToInt32(v); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { object v = Get(key); return v == null ? def : v.ToString(); }
        /// <summary>
        /// Writes the file on every set, where Unity saves on quit or on Save.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Values)); }
    }
}
