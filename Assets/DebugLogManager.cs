using UnityEngine;

/// <summary>
/// The game's log: every line goes to the engine's Debug log.
/// </summary>
public class DebugLogManager
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(string msg)
    {
        Debug.LogError(msg);
    }
}
