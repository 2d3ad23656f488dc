using Newtonsoft.Json.Linq;

/// <summary>
/// One request to the game server: what is sent, how long to wait (ms), and what came back.
/// </summary>
public class NetPacket
{
    public object request;
    public int timeout;
    public string error;
    public JObject response;
}
