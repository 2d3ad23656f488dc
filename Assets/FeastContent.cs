/// <summary>
/// One outfit of the feast suit exchange: its id, the costume and the material it costs.
/// </summary>
public class FeastContent
{
    public int id;
    public int cloth;
    public int cost;
}
