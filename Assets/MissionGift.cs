/// <summary>
/// One day of the stage-clear gift: the day of the activity it belongs to (from 0), the stage to clear
/// that day and the costume it gives.
/// </summary>
public class MissionGift
{
    public int time;
    public int lv;
    public int cloth;
}
