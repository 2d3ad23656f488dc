/// <summary>
/// One achievement: its progress, the target it needs and its status (prize 0 = prize not taken).
/// </summary>
public class Achieve
{
    public class AchieveStatus
    {
        public int prize;
    }

    public int nID;
    public int nProgress;
    public int nAchieveExpParam;
    public AchieveStatus status = new AchieveStatus();
}
