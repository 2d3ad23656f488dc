/// <summary>
/// One group-buy goods: item type and id with the count, badge (1 new, 2 recommended, 3 hot), currency
/// (1 gold, 2 gems), price now and before, and region (1 limited to one buy, 2 special offers).
/// </summary>
public class GroupGoods
{
    public int id;
    public int type;
    public int item;
    public int num;
    public int refer;
    public int ctype;
    public int cost;
    public int price;
    public int region;
}
