/// <summary>
/// A server record carried in the generated messages: one of the store's goods, its VIP level (0 = for
/// everyone), currency (1 gold, 2 gems), discount price (0 = none), price and the items it holds.
/// </summary>
public class LadiesStoreGoods
{
    public int id;
    public int vip;
    public int currency;
    public int agio;
    public int price;
    public System.Collections.Generic.List<ItemDesc> items = new System.Collections.Generic.List<ItemDesc>();
}
