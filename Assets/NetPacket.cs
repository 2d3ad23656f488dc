using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// One request to the game server: what is sent, how long to wait (ms), what came back, and who gets it.
/// </summary>
public class NetPacket
{
    public object request;
    public int timeout;
    public string error;
    public JObject response;
    public Action<JObject> callback;
    //请求期间显示小loading
    public bool loading;
}
