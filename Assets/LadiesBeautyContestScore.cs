/// <summary>
/// 评选赛排行榜的一条(今日与上周排名):编号、昵称、形象字符串、得票。
/// </summary>
public class LadiesBeautyContestScore
{
    /// <summary>
    /// Strings start empty, not null, if a record lacks them.
    /// </summary>
    public string uid = string.Empty;
    public string name = string.Empty;
    public string avt = string.Empty;
    public int score;
}
