/// <summary>
/// A server record carried in the generated messages: a material's id and the count held.
/// </summary>
public class LadiesAsset
{
    public int id;
    public int num;
}
