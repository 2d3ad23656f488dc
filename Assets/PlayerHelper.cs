/*
 * Holds the player's profile, currencies and VIP data, filled in one pass from the server's
 * start-up object, which also hands its vipinfo and enliven parts to VipInfoHelper and
 * EnlivenHelper. Money, gems and power are private: the setters overwrite them with totals the
 * server reports after a purchase or claim, while AddItem adds a granted amount to them.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// The player's own data, as the server sends it when the game starts.
/// </summary>
public class PlayerHelper : Singleton<PlayerHelper>
{
    public string mUID = string.Empty;
    public string mName = string.Empty;
    public int mVip;
    public int mVipLev;
    public int mPayRmb;
    public int mPayRmbNewVer;
    public int nMap;
    public int mPoint;
    public int nMaxActivePoint;
    public int mActShow;
    public int mShareCount;
    public int mEyes;
    public int mMouth;
    public int mAdorn;
    public List<int> mVipBuyRecord = new List<int>();
    public List<int> mLadiesWealFlag = new List<int>();
    private int mMoney;
    private int mGem;
    private int mPower;

    /// <summary>
    /// Each call replaces every field, including the two lists, with the object's values.
    /// </summary>
    public void Initialize(JObject data)
    {
        mName = (string)data["name"];
        mMoney = (int)data["money"];
        mGem = (int)data["gem"];
        mPower = (int)data["power"];
        mVip = (int)data["vip"];
        mVipLev = (int)data["viplev"];
        mPayRmb = (int)data["payrmb"];
        mPayRmbNewVer = (int)data["payrmbnew"];
        nMap = (int)data["map"];
        mPoint = (int)data["point"];
        nMaxActivePoint = (int)data["maxpoint"];
        mActShow = (int)data["actshow"];
        mShareCount = (int)data["sharecount"];
        mEyes = (int)data["eyes"];
        mMouth = (int)data["mouth"];
        mAdorn = (int)data["adorn"];
        mVipBuyRecord = data["vipbuy"].ToObject<List<int>>();
        mLadiesWealFlag = data["wealflag"].ToObject<List<int>>();
        // The VIP and enliven helpers are set up from their sub-objects of the same data, after
        // the player's own fields.
        Singleton<VipInfoHelper>.InStance().InitialziePrivilege(data["vipinfo"]);
        Singleton<EnlivenHelper>.InStance().Initialize(data["enliven"]);
    }

    public int GetMoney() { return mMoney; }
    public void SetMoney(int money) { mMoney = money; }
    public int GetGem() { return mGem; }
    public void SetGem(int gem) { mGem = gem; }
    public int GetPower() { return mPower; }
    public void SetPower(int power) { mPower = power; }

    //获得物品:金钱、宝石、体力的数量在高位;时装的高位是id,低位是数量
    public void AddItem(ItemDesc item)
    {
        // An item type outside the four cases falls through the switch and changes nothing.
        switch ((EGameItemType)item.type)
        {
            case EGameItemType.EITEM_TYPE_MONEY:
                // Adds to the stored total rather than replacing it, unlike SetMoney.
                mMoney += item.GetHLex();
                break;
            case EGameItemType.EITEM_TYPE_GEM:
                mGem += item.GetHLex();
                break;
            case EGameItemType.EITEM_TYPE_POWER:
                mPower += item.GetHLex();
                break;
            case EGameItemType.EITEM_TYPE_ATTIRE:
                Singleton<AttrireDepotHelper>.InStance().AddAttire(item.GetHLex(), item.GetLLex());
                break;
        }
    }
}
