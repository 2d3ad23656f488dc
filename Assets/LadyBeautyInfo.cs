/// <summary>
/// 评选赛中等待评分的一位参赛者(SCRetBeautyLady.usr):编号、昵称、形象字符串。
/// </summary>
public class LadyBeautyInfo
{
    public string uid = string.Empty;
    public string name = string.Empty;
    /// <summary>
    /// Starts empty, not null, when a record arrives without it.
    /// </summary>
    public string avt = string.Empty;
}
