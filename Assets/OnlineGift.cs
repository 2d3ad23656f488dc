/// <summary>
/// One online-time gift: its session id and the seconds of play it waits for.
/// </summary>
public class OnlineGift
{
    public int id;
    public int time;
}
