using System.Collections.Generic;

/// <summary>
/// The player's achievements by id.
/// </summary>
public class AchieveHelper : Singleton<AchieveHelper>
{
    public Dictionary<int, Achieve> mAchieves = new Dictionary<int, Achieve>();
}
