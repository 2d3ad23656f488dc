using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// The game's settings, read once from Resources/ServerInfo: the game server's address, the platform's
/// name, and the hot patch's version, host and checksum.
/// </summary>
public class ServerInfo
{
    private static ServerInfo pInit = null;
    public string ServerUrl;
    public string CurPlatformName;
    public string PatchVersion;
    public string PatchHost;
    public string PatchCheckSum;

    public static ServerInfo GetInit()
    {
        if (pInit == null)
        {
            TextAsset txt = Resources.Load("ServerInfo", typeof(TextAsset)) as TextAsset;
            pInit = JObject.Parse(txt.text).ToObject<ServerInfo>();
        }
        return pInit;
    }
}
