/// <summary>
/// 排行榜与评选的一条:玩家编号、昵称、形象与得分。是值类型:评委界面直接写入从未赋值的成员。
/// </summary>
public struct TaxisData
{
    public string strUid;
    public string strName;
    public AvtData avtData;
    /// <summary>
    /// Being a struct, a copy changes apart from its source.
    /// </summary>
    public int nScore;
}
