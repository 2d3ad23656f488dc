/*
 * Holds static state shared by the windows: the world map point, the message and prize centres,
 * the current outfit m_Avt and the room background. ShowNotice and ShowItemGet open a window by
 * name and then message it. The outfit helpers convert AvtData to and from a comma string of 18
 * ids. They also place costume ids into parts through GetAvtPart and SetAvtPart, which
 * ConvertToAvtDataFromArray and ModifyAvtInfo build on.
 */
using UnityEngine;

/// <summary>
/// The game's shared state and the notices every window uses.
/// </summary>
public class GameData
{
    // 世界地图:当前所在的地图点,最近解锁的地图
    public static int m_nCurPoint = 0;
    public static int m_nNewUnlockMapID = 0;
    // 消息中心与领奖中心,及已收到的最大编号
    public static System.Collections.Generic.List<LadiesTidings> m_MessageCenter = new System.Collections.Generic.List<LadiesTidings>();
    public static System.Collections.Generic.List<LaidesPrize> m_PrizeCenter = new System.Collections.Generic.List<LaidesPrize>();
    public static int m_nMessageMax = 0;
    public static int m_nPrizeMax = 0;

    //服务器返回的错误提示,文字在语言表10000+错误码
    public static void ShowNotice(int result)
    {
        // Example: result 5 looks up language entry 10005. When that entry has no text, the notice
        // reads 操作失败(5).
        string text = Singleton<LanguageHelper>.InStance().FindLanguage(10000 + result);
        if (text == string.Empty)
            text = "操作失败(" + result + ")";
        // The window is activated before it is messaged, because SendMessage does not reach
        // inactive objects. ConfirmWindow.Reset also clears any pending callback, so OK only
        // closes the notice.
        Base.GetInit().GetWindow("Panel-ConfirmWindow").SetActive(true);
        Base.GetInit().GetWindow("Panel-ConfirmWindow").SendMessage("Reset", text, SendMessageOptions.DontRequireReceiver);
    }

    //获得物品的提示,多个物品依次显示
    public static void ShowItemGet(ItemDesc item)
    {
        Base.GetInit().GetWindow("Panel-ItemGetWindow").SetActive(true);
        // RequireReceiver logs an error if nothing on the window handles AddItem.
        Base.GetInit().GetWindow("Panel-ItemGetWindow").SendMessage("AddItem", item, SendMessageOptions.RequireReceiver);
    }

    // 当前穿在女孩身上的形象(试衣间提交、参赛、设为形象时发送)
    public static AvtData m_Avt = new AvtData();
    // 房间背景的资源编号
    public static int m_nRoomBGResID = 1;

    public static int GetCurRoomBGResID()
    {
        return m_nRoomBGResID;
    }

    //形象与字符串互转:18 个编号依次以逗号相连(头发、外套、上衣、下装、连衣裙、袜子、鞋子、头饰、耳饰、项链、手饰、腰饰、腿饰、其他、包、眼睛、嘴巴、纹身)
    public static string AvtData_To_String(AvtData avt)
    {
        // The order of this array fixes each id's position in the string. String_To_AvtData reads
        // the same indices, so the two must change together. A default outfit gives eighteen
        // zeros.
        int[] ids = { avt.nHair_ID, avt.nCoat_ID, avt.nUpDress_ID, avt.nDownDress_ID, avt.nOnePieceDress_ID, avt.nStocking_ID,
            avt.nShoes_ID, avt.nDeck_Head_ID, avt.nDeck_Ear_ID, avt.nDeck_Neck_ID, avt.nDeck_Hand_ID, avt.nDeck_Middle_ID,
            avt.nDeck_Leg_ID, avt.nDeck_Other_ID, avt.nDeck_Bag_ID, avt.nEye_ID, avt.nMouth_ID, avt.nTattoo_ID };
        return string.Join(",", ids);
    }

    //空串或不全的串,缺的位置为 0
    public static AvtData String_To_AvtData(string str)
    {
        int[] ids = new int[18];
        // A null string is treated as empty, and an empty piece fails TryParse and leaves 0.
        // Example: "5,7" gives hair 5 and coat 7, with the rest 0. Values past the eighteenth are
        // ignored.
        string[] values = (str ?? string.Empty).Split(',');
        for (int i = 0; i < values.Length && i < ids.Length; i++)
            int.TryParse(values[i], out ids[i]);
        AvtData avt = new AvtData();
        avt.nHair_ID = ids[0];
        avt.nCoat_ID = ids[1];
        avt.nUpDress_ID = ids[2];
        avt.nDownDress_ID = ids[3];
        avt.nOnePieceDress_ID = ids[4];
        avt.nStocking_ID = ids[5];
        avt.nShoes_ID = ids[6];
        avt.nDeck_Head_ID = ids[7];
        avt.nDeck_Ear_ID = ids[8];
        avt.nDeck_Neck_ID = ids[9];
        avt.nDeck_Hand_ID = ids[10];
        avt.nDeck_Middle_ID = ids[11];
        avt.nDeck_Leg_ID = ids[12];
        avt.nDeck_Other_ID = ids[13];
        avt.nDeck_Bag_ID = ids[14];
        avt.nEye_ID = ids[15];
        avt.nMouth_ID = ids[16];
        avt.nTattoo_ID = ids[17];
        return avt;
    }

    //时装编号列表转为形象:每件按 编号/1000 放到它的部位,0 跳过
    public static AvtData ConvertToAvtDataFromArray(System.Collections.Generic.List<int> list)
    {
        AvtData avt = new AvtData();
        foreach (int id in list)
        {
            // The part is the id divided by 1000, so id 3005 goes to part value 3. Parts
            // SetAvtPart has no case for are dropped. A later id for the same part overwrites an
            // earlier one.
            if (id > 0)
                SetAvtPart(ref avt, (AttireTle.EAvtPart)(id / 1000), id);
        }
        return avt;
    }

    //修改当前形象某部位的时装,0 为脱下
    public static void ModifyAvtInfo(AttireTle.EAvtPart part, int nID)
    {
        SetAvtPart(ref m_Avt, part, nID);
    }

    //形象某部位的时装编号
    public static int GetAvtPart(AvtData avt, AttireTle.EAvtPart part)
    {
        switch (part)
        {
            // Back and front hair share nHair_ID. Eye, mouth and tattoo have no part here, so they
            // are never read or set through a part.
            case AttireTle.EAvtPart.HAIRBACK:
            case AttireTle.EAvtPart.HAIRFRONT: return avt.nHair_ID;
            case AttireTle.EAvtPart.OVERCOAT: return avt.nCoat_ID;
            case AttireTle.EAvtPart.CLOTH: return avt.nUpDress_ID;
            case AttireTle.EAvtPart.PANTS: return avt.nDownDress_ID;
            case AttireTle.EAvtPart.DRESS: return avt.nOnePieceDress_ID;
            case AttireTle.EAvtPart.SOCKS: return avt.nStocking_ID;
            case AttireTle.EAvtPart.SHOOES: return avt.nShoes_ID;
            case AttireTle.EAvtPart.HEADDRESS: return avt.nDeck_Head_ID;
            case AttireTle.EAvtPart.NECKLACE: return avt.nDeck_Neck_ID;
            case AttireTle.EAvtPart.EARRINGS: return avt.nDeck_Ear_ID;
            case AttireTle.EAvtPart.BRACELET: return avt.nDeck_Hand_ID;
            case AttireTle.EAvtPart.WAISTDEC: return avt.nDeck_Middle_ID;
            case AttireTle.EAvtPart.ANKLET: return avt.nDeck_Leg_ID;
            case AttireTle.EAvtPart.SPECIAL: return avt.nDeck_Other_ID;
            case AttireTle.EAvtPart.BAG: return avt.nDeck_Bag_ID;
        }
        return 0;
    }

    /// <summary>
    /// The outfit is passed by ref so the caller's value is changed in place. A part with no case
    /// leaves it unchanged.
    /// </summary>
    public static void SetAvtPart(ref AvtData avt, AttireTle.EAvtPart part, int nID)
    {
        switch (part)
        {
            case AttireTle.EAvtPart.HAIRBACK:
            case AttireTle.EAvtPart.HAIRFRONT: avt.nHair_ID = nID; break;
            case AttireTle.EAvtPart.OVERCOAT: avt.nCoat_ID = nID; break;
            case AttireTle.EAvtPart.CLOTH: avt.nUpDress_ID = nID; break;
            case AttireTle.EAvtPart.PANTS: avt.nDownDress_ID = nID; break;
            case AttireTle.EAvtPart.DRESS: avt.nOnePieceDress_ID = nID; break;
            case AttireTle.EAvtPart.SOCKS: avt.nStocking_ID = nID; break;
            case AttireTle.EAvtPart.SHOOES: avt.nShoes_ID = nID; break;
            case AttireTle.EAvtPart.HEADDRESS: avt.nDeck_Head_ID = nID; break;
            case AttireTle.EAvtPart.NECKLACE: avt.nDeck_Neck_ID = nID; break;
            case AttireTle.EAvtPart.EARRINGS: avt.nDeck_Ear_ID = nID; break;
            case AttireTle.EAvtPart.BRACELET: avt.nDeck_Hand_ID = nID; break;
            case AttireTle.EAvtPart.WAISTDEC: avt.nDeck_Middle_ID = nID; break;
            case AttireTle.EAvtPart.ANKLET: avt.nDeck_Leg_ID = nID; break;
            case AttireTle.EAvtPart.SPECIAL: avt.nDeck_Other_ID = nID; break;
            case AttireTle.EAvtPart.BAG: avt.nDeck_Bag_ID = nID; break;
        }
    }

    //关卡 id 所在的地图点 id,没有时为 0(切换地图的点不是关卡)
    public static int MissionID_To_MissionPointID(int nMissionID)
    {
        if (nMissionID <= 0)
            return 0;
        // Points are scanned from 1 upward until the lookup returns null, so a gap in numbering
        // ends the search early. The first point holding the mission wins.
        for (int i = 1; Singleton<MapHelper>.InStance().FindMapMissionPoint(i) != null; ++i)
        {
            if (Singleton<MapHelper>.InStance().FindMapMissionPoint(i).nMissionID == nMissionID)
                return i;
        }
        return 0;
    }
}
