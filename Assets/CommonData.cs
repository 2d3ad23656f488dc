/// <summary>
/// Flags shared between windows for the whole session.
/// </summary>
public class CommonData
{
    // 竞技场门票信息是否已从服务器取到
    public static bool bGet1v1TicketInfo = false;
}
