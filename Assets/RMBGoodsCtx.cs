/// <summary>
/// Goods paid for on the platform: id, the store page it shows on (label 2 = gems), price in yuan, the
/// gems it gives and its name.
/// </summary>
public class RMBGoodsCtx
{
    public int id;
    public int label;
    public int price;
    public int gem;
    public string name = string.Empty;
}
