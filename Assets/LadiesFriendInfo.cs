/// <summary>
/// A player in the friend list or a search result: oid (the player's uid), name, image and outfit
/// string (as GameData.String_To_AvtData reads it), VIP level, seconds since the last login, and
/// newer 1 for a friend request not yet answered.
/// </summary>
public class LadiesFriendInfo
{
    public string oid = string.Empty;
    public string name = string.Empty;
    public string img = string.Empty;
    public string avt = string.Empty;
    public int vip;
    public int day;
    public int newer;
}
