/// <summary>
/// An item given or won: its type (EGameItemType) and a param holding the item's id or amount in the high
/// half and a count in the low half.
/// </summary>
public class ItemDesc
{
    // 物品类型,值同 EGameItemType
    public enum EType
    {
        Attire = EGameItemType.EITEM_TYPE_ATTIRE,
    }

    public int type;
    public int param;

    public void FillParam(int hlex, int llex)
    {
        param = (hlex << 16) | (llex & 0xFFFF);
    }

    public int GetHLex()
    {
        return param >> 16;
    }

    public int GetLLex()
    {
        return param & 0xFFFF;
    }
}
