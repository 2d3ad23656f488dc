/// <summary>
/// How a stage's paid hint is bought (CSAskMissionBuyTip.mod): with gold or with gems.
/// </summary>
public enum EMissionTipCost
{
    Gold = 1,
    Gem = 2,
}
