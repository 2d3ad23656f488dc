/// <summary>
/// Which hints of a stage the player has unlocked: goldAd / gemAd are 1 once bought.
/// </summary>
public class MissionTipStatus
{
    public int nMissionID;
    public int goldAd;
    public int gemAd;
}
