/// <summary>
/// One row of the clothes table (Resources/AttireTle.json). An item's id is part * 1000 + number,
/// so id / 1000 is its EAvtPart, as DownloadManager names its icon.
/// </summary>
public class AttireTle
{
    // 部位:值即 id / 1000;HAIRBACK 为 0,材料的 id 也落在此段
    public enum EAvtPart
    {
        HAIRBACK = 0,
        OVERCOAT,
        CLOTH,
        PANTS,
        DRESS,
        HAIRFRONT,
        SOCKS,
        SHOOES,
        HEADDRESS,
        NECKLACE,
        EARRINGS,
        BRACELET,
        WAISTDEC,
        ANKLET,
        SPECIAL,
        BAG,
        AVTMAX,
    };

    public int nItemID;
    public string strName = string.Empty;
    public string strDesc = string.Empty;
    public int nLv;                 // 星级
    public int nMissionAcitve;      // 解锁的关卡
    public int nCanSale;            // 可否上架
    public int nDBuyMoneyType;      // 1 金币 2 钻石
    public int nDbuyPrice;
    public int nOrigin;             // 来源
}
