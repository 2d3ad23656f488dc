/// <summary>
/// A mission point on the world map: a stage (nMissionID) or, with nMissionID 0, a map switch that
/// leads to map nToWhere.
/// </summary>
public class MissionPoint
{
    public int nID;
    public int nMap;
    public int nMissionID;
    public int nToWhere;
}
