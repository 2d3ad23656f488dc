/// <summary>
/// 主题赛排行榜的一条:编号、昵称、得分。
/// </summary>
public class LadiesCompetitionScore
{
    /// <summary>
    /// Starts empty rather than null when deserialized without it.
    /// </summary>
    public string uid = string.Empty;
    public string name = string.Empty;
    public int score;
}
