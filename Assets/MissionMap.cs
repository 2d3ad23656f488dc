/// <summary>
/// One world map: its first and last point and the condition that unlocks the next map
/// (EMapUnlockCondition, nPassVal of them; nPassEva is how many the player has reached).
/// </summary>
public class MissionMap
{
    public int nID;
    public int nFirstPoint;
    public int nLastPoint;
    public int nPassCondition;
    public int nPassVal;
    public int nPassEva;
}
