/// <summary>
/// One kind of clothes the player holds, as the server's depot lists it.
/// </summary>
public class AttireInst
{
    public int nID;
    public int nNum;
    public int nNewFlag;        // 新获得,未看过
    public int nActiveFlag;     // 已解锁可穿
}
