/// <summary>
/// A message of the message centre (ETidingsType), numbered by indx.
/// </summary>
public class LadiesTidings
{
    public int indx;
    public int type;
    public string param = string.Empty;
    public string time = string.Empty;
}
