using Newtonsoft.Json.Linq;

/// <summary>
/// The heart arena (1v1) tickets the player holds, as the message centre sends them.
/// </summary>
public class HeartArenaHelper : Singleton<HeartArenaHelper>
{
    public int mTicket;
    public int mTicketMax;

    // ctx: {ticket, max}
    public void InitializeHeartTicketInfo(JToken ctx)
    {
        mTicket = (int)ctx["ticket"];
        mTicketMax = (int)ctx["max"];
    }
}
