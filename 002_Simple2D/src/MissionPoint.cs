/// <summary>
/// A mission point on the world map.
/// </summary>
public class MissionPoint
{
}
