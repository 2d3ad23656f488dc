/// <summary>
/// One row of the materials table (Resources/MaterialTle.json).
/// </summary>
public class MaterialTle
{
    public int nID;
    public string strName = string.Empty;
    public string strDesc = string.Empty;
}
