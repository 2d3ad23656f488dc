/// <summary>
/// The player's result on a cleared stage: best score and the outfit worn (AvtData as a string).
/// </summary>
public class MissionStatus
{
    public int nMissionID;
    public int score;
    public string avt = string.Empty;
}
