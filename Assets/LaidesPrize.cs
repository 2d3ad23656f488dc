using System.Collections.Generic;

/// <summary>
/// A prize waiting in the prize centre (EPrizeOrigin), numbered by flag.
/// </summary>
public class LaidesPrize
{
    public int flag;
    public int origin;
    public string desc = string.Empty;
    public string time = string.Empty;
    public List<ItemDesc> item = new List<ItemDesc>();
}
