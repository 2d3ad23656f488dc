/*
 * Declares game-wide data shapes: callback delegate types, structs that hold one record each as
 * public fields, and integer enums for item kinds, screens, actions, statistics slots, activities
 * and grades. None of it has behaviour; other code fills the structs, casts enum members to int
 * and back, and writes methods that match the delegate signatures. Most enums are contiguous, some
 * start at 1, and several end with a MAX or AUTOMAX member whose value is one past the last real
 * member. The bit-shift enums give one bit per member, so members can be combined with bitwise or.
 */
using UnityEngine;
using System;

/// <summary>
/// Any void method taking a single object fits; WenZhuanEvent's TouZiEvent and BackEvent have this
/// shape, and TouZiEvent is passed to SetClickEvent.
/// </summary>
public delegate void ClickEvent(object obj);

/// <summary>
/// The three network delegates share one signature, so a method taking a NetPacket can be assigned
/// to any of them, but the delegate types are distinct and not convertible to one another.
/// </summary>
public delegate void NetErrorHandler(NetPacket packet);
public delegate void NetRecvHandler(NetPacket packet);
public delegate void NetSendHandler(NetPacket packet);

public struct CameraLookAt
{

    public Vector3 v0;
    public Vector3 v1;
}

/// <summary>
/// Fields ending in _0 pair with each other and fields ending in _1 pair with each other. Copying
/// the struct copies the two prefab references and copies both ClothingOffset values, since
/// ClothingOffset is also a struct.
/// </summary>
public struct ClothingResInfo
{
    public int nID;
    public UnityEngine.Object prefab_0;
    public UnityEngine.Object prefab_1;
    public ClothingOffset offset_0;
    public ClothingOffset offset_1;
}


/// <summary>
/// A rectangle stored as four ints; a default instance has every field at zero.
/// </summary>
public struct ClothingOffset
{
    public int nLeft;
    public int nTop;
    public int nWidth;
    public int nHeight;
    
}



/// <summary>
/// The explicit values equal the button count in each name, so an int count from 0 to 2 casts
/// straight to a member.
/// </summary>
public enum E_CueType
{
    NoneButton = 0,
    OneButton = 1,
    TwoButton = 2
}

/// <summary>
/// Small is 0 and Full is 1, but All is set to 3, so casting 2 yields a value with no name.
/// </summary>
public enum E_CloseType
{
    Small,
    Full,
     All = 3,
}
/// <summary>
/// Values rise from NONE at 0 through F, C, B, A, S, SS to SSS at 7, so a higher grade compares
/// greater; AUTOMAX is 8, the count of the members before it.
/// </summary>
public enum EMissionEvaLV
{
    EMISSIONEVA_LV_NONE,
    EMISSIONEVA_LV_F,
    EMISSIONEVA_LV_C,
    EMISSIONEVA_LV_B,
    EMISSIONEVA_LV_A,
    EMISSIONEVA_LV_S,
    EMISSIONEVA_LV_SS,
    EMISSIONEVA_LV_SSS,
    EMISSIONEVA_LV_AUTOMAX,
};
public enum ENetStatus
{
    ENS_IDLE,
    ENS_BUSY,
    ENS_ERROR,
    ENS_HALT,
};


public struct MissionMoveTo
{
    public int nPosIndex;
    public MissionPoint missionData;
};
public struct Beauty_Info
{
    public int nType;
    public int nID;
    public string strName;
};


/// <summary>
/// Each real member is a single bit: MONEY 1, GEM 2, MATERIAL 4, ATTIRE 8, POWER 16, POWERLIMIT 32.
/// INVALID is MONEY or POWERLIMIT, 33, a two-bit value. WenZhuanEvent stores GEM cast to int in
/// ItemDesc.type.
/// </summary>
public enum EGameItemType
{
    EITEM_TYPE_MONEY = (1 << 0),
    EITEM_TYPE_GEM = (1 << 1),
    EITEM_TYPE_MATERIAL = (1 << 2),
    EITEM_TYPE_ATTIRE = (1 << 3),
    EITEM_TYPE_POWER = (1 << 4),
    EITEM_TYPE_POWERLIMIT = (1 << 5),
    EITEM_TYPE_INVALID = EITEM_TYPE_MONEY | EITEM_TYPE_POWERLIMIT,
};


/// <summary>
/// Values run 0 to 9, so the number in each name equals its int value.
/// </summary>
public enum EGameVIP
{
    EGAMEVIP_LEV_0,
    EGAMEVIP_LEV_1,
    EGAMEVIP_LEV_2,
    EGAMEVIP_LEV_3,
    EGAMEVIP_LEV_4,
    EGAMEVIP_LEV_5,
    EGAMEVIP_LEV_6,
    EGAMEVIP_LEV_7,
    EGAMEVIP_LEV_8,
    EGAMEVIP_LEV_9
};

public enum EGameClothOrigin
{
    ECLOTH_ORIGIN_DEFAULT,
    ECLOTH_ORIGIN_MAKER,
    ECLOTH_ORIGIN_DEPOTBUY,
    ECLOTH_ORIGIN_HEART,
    ECLOTH_ORIGIN_MONTHATTEND,
    ECLOTH_ORIGIN_LUCKYROUL,
    ECLOTH_ORIGIN_MIZHIWU,
    ECLOTH_ORIGIN_MENGZHIWU,
    ECLOTH_ORIGIN_HUANZHIWU,
    ECLOTH_ORIGIN_BEAUTYGROUP,
    ECLOTH_ORIGIN_EXHCANGE,
}
/// <summary>
/// Six output slots numbered 0 to 5; each nOut_N is paired with the nOut_N_Rate of the same number.
/// </summary>
public struct FarmBasicData
{
    public int nID;
    public string strName;
    public int nHP;
    public int nAtk;
    public int nMainCost;
    public int nShopLevel;
    public int nOut_0;
    public int nOut_0_Rate;
    public int nOut_1;
    public int nOut_1_Rate;
    public int nOut_2;
    public int nOut_2_Rate;
    public int nOut_3;
    public int nOut_3_Rate;
    public int nOut_4;
    public int nOut_4_Rate;
    public int nOut_5;
    public int nOut_5_Rate;
    public int nVersion;
};

/// <summary>
/// byLock is held as a byte rather than a bool.
/// </summary>
public struct HelperBasicData
{
    public int nID;
    public string strName;
    public int nUnlockPrice;
    public int nEngagePrice;
    public int nHP;
    public int nAtk;
    public int nVersion;
    public byte byLock;
};
public struct MaterialBasicData
{
    public int nID;
    public string strName;
    public string strInfo;
    public int nProducingArea;
    public int nVersion;
    public int nNum;
    public byte byNew;
};
/// <summary>
/// Six input slots numbered 0 to 5; each nInput_N is paired with the nInput_N_Num of the same
/// number.
/// </summary>
public struct ClothingBasicData
{
    public int nID;
    public string strName;
    public int nInput_0;
    public int nInput_0_Num;
    public int nInput_1;
    public int nInput_1_Num;
    public int nInput_2;
    public int nInput_2_Num;
    public int nInput_3;
    public int nInput_3_Num;
    public int nInput_4;
    public int nInput_4_Num;
    public int nInput_5;
    public int nInput_5_Num;
    public int nCost;
    public int nDestSaleNum;
    public int nMainAdd;
    public int nHelperAdd;
    public int nSalePrice;
    public int nVersion;
    public int nNum;
    public int nCurSaleNum;
};

/// <summary>
/// Eighteen int fields, one per appearance slot; a default instance has every slot at 0.
/// </summary>
public struct AvtData
{
 	public	int nHair_ID;
	public	int nCoat_ID;
	public	int nUpDress_ID;
	public	int nDownDress_ID;
	public	int nOnePieceDress_ID;
	public	int nStocking_ID;
	public	int nShoes_ID;
	public	int nDeck_Head_ID;
	public	int nDeck_Ear_ID;
	public	int nDeck_Neck_ID;
	public	int nDeck_Hand_ID;
    public	int nDeck_Middle_ID;
    public int nDeck_Leg_ID;
    public	int nDeck_Other_ID;
	public	int nDeck_Bag_ID;
	public	int nEye_ID;
	public	int nMouth_ID;
	public	int nTattoo_ID;
};




	/// <summary>
	/// FreeChange is 0 and the list counts up to Gaming_Gem at 15. Mall_Commend is set to 17, so 16
	/// has no name and every later member is shifted: PayTip_Gem is 22, the value WenZhuanEvent
	/// sends to the pay tip window. Inserting a member before Gaming_Gem renumbers the ones after
	/// it up to Gaming_Gem, but not those from Mall_Commend on.
	/// </summary>
	public enum EUI_Type
	{
        FreeChange = 0,
        MissionChange,
        Beauty,
        Display,
        Theme,
        PK,
        Exchange_Day,
        Exchange_Forever,
        Buy_Local,
	    Buy_Net,
	    QuickBuy_Gold,
	    QuickBuy_Gem,
	    QuickBuy_Power,
	    Gaming_Gold,
	    Gaming_CrazyGold,
	    Gaming_Gem,
        Mall_Commend = 17,
        Mall_Buy,
        Mall_Exchange,
        Mall_Present,
        PayTip_Gold,
        PayTip_Gem,
        PayTip_Power,
        FailTip_Free,
        FailTip_Gold,
        FailTip_Gem,
	};
			
	/// <summary>
	/// ERROR is 0, then S is 1 down to F at 5, so here a better grade has a smaller value, the
	/// reverse of EMissionEvaLV; MAX is 6.
	/// </summary>
	public enum EBeautyTestEva
	{
	    EBEAUTYTEST_ERROR,
	    EBEAUTYTEST_EVA_S,
	    EBEAUTYTEST_EVA_A,
	    EBEAUTYTEST_EVA_B,
	    EBEAUTYTEST_EVA_C,
	    EBEAUTYTEST_EVA_F,
	    EBEAUTYTEST_EVA_MAX,
	};


   /// <summary>
   /// Nineteen single-bit flags, from bit 0 to bit 18, so several screens can be held in one int.
   /// For example MAIN or MAP gives 3.
   /// </summary>
   public enum EGameStatusFlag
{  //状态表示标志
     EGAME_STATUSFLAG_MAIN   = (1 << 0) ,   //主界面
     EGAME_STATUSFLAG_MAP    = (1 << 1) ,   //地图界面
     EGAME_STATUSFLAG_AVT    = (1 << 2) ,    //FITTING ROOM
     EGAME_STATUSFLAG_MAP_FROMAVT = (1 << 3) ,//从test 化妆间返回
     EGAME_STATUSFLAG_ATTIRE_DEPOT   = (1 << 4) ,   //服装库界面
     EGAME_STATUSFLAG_ATTIRE_MAKE   = (1 << 5) ,   //服装制作界面     
     EGAME_STATUSFLAG_SHOP   = (1 << 6),  //店铺界面
     EGAME_STATUSFLAG_BSTREET_WND   = (1 << 7) , //街道探索
     EGAME_STATUSFLAG_MISSION_ORDER   = (1 << 8) ,   //订单界面
     EGAME_STATUSFLAG_MISSION_DAILY   = (1 << 9) ,//DAILY任务
     EGAME_STATUSFLAG_SHOP_ADPT  = (1 << 10),  //店铺界面(调整模式)
     EGAME_STATUSFLAG_ATTIRE_MAGIC  = (1 << 11),  //魔法工坊
     EGAME_STATUSFLAG_SALON   = (1 << 12),   //沙龙界面
     EGAME_STATUSFLAG_STORE   = (1 << 13 ),   //女神小铺
     EGAME_STATUSFLAG_AIGOSHOP   = (1 << 14),   //地精商会
     EGAME_STATUSFLAG_ATTIRE_EVA = (1 << 15),   //魅力试衣间
     EGAME_STATUSFLAG_SETCOUNTERGOODS = (1 << 16),//摆柜台地点
     EGAME_STATUSFLAG_ATTIRE_FREE = (1 << 17),       //自由搭配
     EGAME_STATUSFLAG_SHOP_AIDE = (1 << 18),   //店铺界面(副店长设置模式)
    
};
			
	/// <summary>
	/// Numbering starts at 1, so 0 has no name. The last real member is 30 and AUTOMAX is 31, so an
	/// array indexed by value needs 31 slots with slot 0 unused.
	/// </summary>
	public enum EGameActionDefine
	{
        EACTION_EVENT_ACTIVE   =   1,   //底部活动
        EACTION_EVENT_MAPMISSION_FINISH,   //地图任务
        EACTION_EVENT_NPCSHOP_ITEMSALED,   //店铺物品卖出
        EACTION_EVENT_NPCSHOP_SALEDMONEY,   //店铺销售获得金钱
        EACTION_EVENT_BSTREET_EXPLORE,   //街道探索
        EACTION_EVENT_MATERIALDEPOT_NEWMATERIAL,   //原材料库获得新原材料
        EACTION_EVENT_DAILYSALEMISSION_COMPLETE,   //库存任务完成
        EACTION_EVENT_ORDERMISSION_COMPLETE,   //巨款任务完成
        EACTION_EVENT_CLOTHDEPOT_NEWCLOTH,   //服装库获得新服装
        EACTION_EVENT_CLOTHEMAKE_COMPLETE,   //服装制作完成
        EACTION_EVENT_CHALLEAGE_COMPLETE,   //挑战终结
        EACTION_EVENT_HEARTARENA_JOIN,   //心动擂台报名
        EACTION_EVENT_HEARTARENA_COMPLETE,   //心动擂台挑战完成
        EACTION_EVENT_HEARTARENA_GETPRIZE,   //心动擂台领取奖励
        EACTION_EVENT_SHARE_COMPLETE,   //朋友圈分享完成
        EACTION_EVENT_MAGICROOM_MICOMPLETE,   //魔法工坊乱射魔法
        EACTION_EVENT_MAGICROOM_MECOMPLETE,   //我的搭配选择魔法
        EACTION_EVENT_MAGICROOM_HACOMPLETE,   //好友搭配刁难好友
        EACTION_EVENT_BEAUTYCONTEST_JOINCOMPLETE,   //全美参赛
        EACTION_EVENT_BEAUTYCONTEST_RATERCOMPLETE,   //全美作评委
        EACTION_EVENT_FLASHING_JOINCOMPLETE,   //清凉广场
        EACTION_EVENT_BEAUTYCOMPETITION_COMPLETE,   //小活动BEAUTY_COMPETITION
        EACTION_SUITHONOR_STATUSCHANGED,            //仕女等级改变
        EACTION_ACHIEVE_ACTIVE,                 //成就活动
        EACTION_DAILYEXCHANGE_COMPLETE,         //每日兑换
        EACTION_CLOTHSALE_STATUSCHANGED,        //服装热售状态改变
        EACTION_ENLIVEN_STATUSCHANGED,          //活泼度状态改变
        EACTION_LADIES_POWERRECOVER,            //仕女体力自动恢复
        EACTION_LADIES_CLOTH_MAXOVER,
        EACTION_LADIES_MATERIAL_MAXOVER,
		EACTION_AUTOMAX,
	};

/// <summary>
/// NONE is 0 and the nine faces take 1 to 9.
/// </summary>
public enum EGameTalkFaces
    {
	    EGAMETALK_FACE_NONE,
	    EGAMETALK_FACE_JINGXI,//惊喜
	    EGAMETALK_FACE_GAOXING,//高兴
	    EGAMETALK_FACE_CHIJING,//吃惊
	    EGAMETALK_FACE_SHENGQI,//生气
	    EGAMETALK_FACE_NANWEIQING,//难为情
	    EGAMETALK_FACE_SHANGXIN,//伤心
	    EGAMETALK_FACE_XINGFEN,//兴奋
	    EGAMETALK_FACE_BUXIE,//不屑
	    EGAMETALK_FACE_BISHI,//鄙视
    };

   /// <summary>
   /// Ordered from worst luck at 0 to best at 5; MAX is 6, the number of real members.
   /// </summary>
   public enum BRuletteLucky
    {
        BRulette_Lucky_Pathetic,
        BRulette_Lucky_Badly,
        BRulette_Lucky_Normal,
        BRulette_Lucky_OK,
        BRulette_Lucky_Well,
        BRulette_Lucky_Great,
        BRulette_Lucky_MAX
    };
	
	/// <summary>
	/// Zero-based and contiguous from 0 to 11, so MAX at 12 is the number of slots.
	/// </summary>
	public enum EEnlivenCensusIndx
	{
	    EENLIVENCENSUS_MAPMISSION_FINISH,   //地图任务
	    EENLIVENCENSUS_CLOTHMAKE,   //制作服装套数
	    EENLIVENCENSUS_CHALLEAGELADIES,   //挑战联赛胜利场次
	    EENLIVENCENSUS_BUSINESSSTREETEXPLOR,   //商店街探索
	    EENLIVENCENSUS_CLOTHSALENUM,   //销售数量
	    EENLIVENCENSUS_DSALEMISSION_FINISH,   //完成库存任务
	    EENLIVENCENSUS_ORDERMISSION_FINISH,   //完成巨款订单
	    EENLIVENCENSUS_SHARE,   //社交分享
	    EENLIVENCENSUS_MAGICROOM_HAEXE,   //刁难好友
	    EENLIVENCENSUS_HEARTARENA_FINISH,   //完成心动擂台
	    EENLIVENCENSUS_DAILYEXCHANGE_FINISH,   //每日兑换
	    EENLIVENCENSUS_MAPMISSION_SEVA,   //地图任务完成评价
	    EENLIVENCENSUS_MAX   
	};
	
	/// <summary>
	/// Zero-based and contiguous, with AUTOMAX at 44. The eight HEARTARENA slots run from THREEHITS
	/// at 19 to TENHITS at 26 and EHeartArenaHits runs 3 to 10, so a hit count maps to its slot as
	/// 19 plus hits minus 3; 7 hits gives 23, SEVENHITS.
	/// </summary>
	public enum ELadiesCensusIndx
	{
	    ECENSUSINDX_MAPMISSION_FINISHNUM,   //地图任务完成次数
	    ECENSUSINDX_CLOTHMAKE_MAKETIMES,   //缝纫机制作套装次数
	    ECENSUSINDX_BEAUTYCONTEST_JOIN,   //全美大赛PK次数
	    ECENSUSINDX_BEAUTYCONTEST_RATER,   //大赛评委评选次数
	    ECENSUSINDX_FLASHING_TIMES,   //清凉广场交换套装
	    ECENSUSINDX_BEAUTYCOMPETITION_JOIN,   //小活动BEAUTY_COMPETITIOM参赛次数
	    ECENSUSINDX_SUITHORNOR_OWNNUM,   //personal honor
	    ECENSUSINDX_DAILYEXCHANGE_TIMES,   //每日兑换次数
	    ECENSUSINDX_BSTREET_EXPLORTIME,   //商店街探索区域数
	    ECENSUSINDX_MATERIAL_OWNGOLDMATERIAL,   //金色品质原材料购买数
	    ECENSUSINDX_MISSIONDAILYSALE_FINISHNUM,   //完成库存清仓任务
	    ECENSUSINDX_CHALLEAGE_WIN,   //页面挑战联赛对方输的总数
	    ECENSUSINDX_CHALLEAGE_LOSE,   //页面挑战联赛己方输的总数
	    ECENSUSINDX_MISSIONORDER_FINISHNUM,   //完成巨款订单任务
	    ECENSUSINDX_SHARE_TIMES,   //分享到朋友圈次数
	    ECENSUSINDX_MAGICROOM_MIHITS,   //魔法工坊乱刁难人总数
	    ECENSUSINDX_MAGICROOM_MEHITS,   //魔法工坊我的搭配回击总次数
	    ECENSUSINDX_MAGICROOM_HAHITS,   //魔法工坊刁难好友总次数
	    ECENSUSINDX_FRIENDS_NUM,   //朋友
	    ECENSUSINDX_HEARTARENA_THREEHITS,   //心动擂台3rd
	    ECENSUSINDX_HEARTARENA_FOURHITS,   //心动擂台4th
	    ECENSUSINDX_HEARTARENA_FIVEHITS,   //心动擂台5th
	    ECENSUSINDX_HEARTARENA_SIXHITS,   //心动擂台6th
	    ECENSUSINDX_HEARTARENA_SEVENHITS,   //心动擂台7th
	    ECENSUSINDX_HEARTARENA_EIGHTHITS,   //心动擂台8th
	    ECENSUSINDX_HEARTARENA_NINEHITS,   //心动擂台9th
	    ECENSUSINDX_HEARTARENA_TENHITS,   //心动擂台10th
	    ECENSUSINDX_SHOPSALE_TOTALGOLD,   //在我的店铺赚到的总金额
	    ECENSUSINDX_SHOPSALE_HAIRSALE,   //在我的店铺售出发型数量
	    ECENSUSINDX_SHOPSALE_DRESSSALE,   //在我的店铺售出裙子数量
	    ECENSUSINDX_SHOPSALE_OVERCOATSALE,   //在我的店铺售出外套数量
	    ECENSUSINDX_SHOPSALE_CLOTHSALE,   //在我的店铺售出衣服数量
	    ECENSUSINDX_SHOPSALE_PANTSSALE,   //在我的店铺售出裤子数量
	    ECENSUSINDX_SHOPSALE_SOCKSSALE,   //在我的店铺售出袜子数量
	    ECENSUSINDX_SHOPSALE_SHOOESSALE,   //在我的店铺售出皮鞋数量
	    ECENSUSINDX_SHOPSALE_ACCESSSALE,   //在我的店铺售出饰物数量
	    ECENSUSINDX_CLOTHDEPOT_OWNHAIR,   //拥有发型数量
	    ECENSUSINDX_CLOTHDEPOT_OWNDRESS,   //拥有裙子数量
	    ECENSUSINDX_CLOTHDEPOT_OWNOVERCOAT,   //拥有外套数量
	    ECENSUSINDX_CLOTHDEPOT_OWNCLOTH,   //拥有衣服数量
	    ECENSUSINDX_CLOTHDEPOT_OWNPANTS,   //拥有裤子数量
	    ECENSUSINDX_CLOTHDEPOT_OWNSOCKS,   //拥有袜子数量
	    ECENSUSINDX_CLOTHDEPOT_OWNSHOOES,   //拥有皮鞋数量
	    ECENSUSINDX_CLOTHDEPOT_OWNACCESS,   //拥有饰物数量
	    ECENSUSINDX_AUTOMAX
	};
	

	/// <summary>
	/// Each value is set to the number in its name, so casting an int from 3 to 10 gives the
	/// matching member.
	/// </summary>
	public enum EHeartArenaHits
	{
	    EHEARTARENA_HITS_3 = 3,
	    EHEARTARENA_HITS_4 = 4,
	    EHEARTARENA_HITS_5 = 5,
	    EHEARTARENA_HITS_6 = 6,
	    EHEARTARENA_HITS_7 = 7,
	    EHEARTARENA_HITS_8 = 8,
	    EHEARTARENA_HITS_9 = 9,
	    EHEARTARENA_HITS_10 = 10,
	};
			
	public enum EGroupGoodsReferLV
	{
	    EGROUPGOODS_REFER_NONE,
	    EGROUPGOODS_REFER_NEW,
	    EGROUPGOODS_REFER_NORMAL,
	    EGROUPGOODS_REFER_INTENSE
	};
	
	public enum EAttireAchieveRw
	{
	    EAAR_TYPE_NONE,
	    EAAR_TYPE_MONEY,
	    EAAR_TYPE_GEM,
	    EAAR_TYPE_POWERMAX
	};
			
	/// <summary>
	/// Starts at 1, so 0 has no name; AUTOMAX is 6.
	/// </summary>
	public enum EMapUnlockCondition
	{
	    EMAP_UNLOCK_EVAA = 1,
	    EMAP_UNLOCK_EVAS,
	    EMAP_UNLOCK_EVASS,
	    EMAP_UNLOCK_EVASSS,
	    EMAP_UNLOCK_CLOTHNUM,
	    EMAP_UNLOCK_AUTOMAX
	};
	
	/// <summary>
	/// Parts take 1 to 6 and MAX is 7; with 0 unnamed, an array indexed by value needs MAX slots.
	/// </summary>
	public enum EMissionGiftPart
	{
	    EMISSIONGIFT_PART_HAIR = 1,
	    EMISSIONGIFT_PART_SHOOES,
	    EMISSIONGIFT_PART_SOCKS,
	    EMISSIONGIFT_PART_PANTS,
	    EMISSIONGIFT_PART_CLOTH,
	    EMISSIONGIFT_PART_ACCESS,
	    EMISSIONGIFT_PART_MAX
	};
			
	/// <summary>
	/// Types take 1 to 6 and MAX is 7; 0 has no name.
	/// </summary>
	public enum ETidingsType
	{
	    ETIDINGS_TYPE_CHALLEAGE = 1, //联赛
	    ETIDINGS_TYPE_SHOPSALE, //商店增幅
	    ETIDINGS_TYPE_BEAUTY, //全美
	    ETIDINGS_TYPE_COMPETITION, //小活动
	    ETIDINGS_TYPE_FLASHING, //清凉广场
	    ETIDINGS_TYPE_SYSTEM, //系统
	    ETIDINGS_TYPE_MAX
	};
	
	/// <summary>
	/// Origins take 1 to 6 and MAX is 7; 0 has no name.
	/// </summary>
	public enum EPrizeOrigin
	{
	    EPRIZE_ORIGIN_SYSTEM=1,
	    EPRIZE_ORIGIN_CONTEST,
	    EPRIZE_ORIGIN_COMPETITION,
	    EPRIZE_ORIGIN_FLASHING,
	    EPRIZE_ORIGIN_SHOPSALE,
	    EPRIZE_ORIGIN_CHALLENGE,
	    EPRIZE_ORIGIN_MAX
	};
	
	/// <summary>
	/// Zero-based and contiguous up to Horo_1 at 29, with AUTOMAX at 30. EActivity_Invest is 12,
	/// the value WenZhuanEvent looks up. Inserting a member anywhere but the end renumbers every
	/// later member.
	/// </summary>
	public enum EAcitivityType
	{
        EActivity_None = 0,
        EActivity_BeautyGroup,
        EActivity_DwarfTreasure, //侏儒抽奖
        EActivity_Valentine, //情人节
        EActivity_SpringFestival,    //春节红包
        EActivity_SpringPay, //充值回扣
        EActivity_MakeCloth, //贈送衣服
        EActivity_OnlineGift, //在线时长领取宝石
        EActivity_Aires,
        EActivity_FoolsDay,
        EActivity_ClothAgio,
        EActivity_MissionGift,
        EActivity_Invest,
        EActivity_Suit_PeopleSings,   //套装活动
        EActivity_Suit_MarryDay,   //套装活动
        EActivity_Suit_StayTogetherForever,   //套装活动
        EActivity_Suit_Taurus,   //套装活动
        EActivity_Suit_Succubus,   //套装活动
        EActivity_Suit_ChildDay,
        EActivity_Suit_Lass, 
        EActivity_ClothTime,
        EActivity_Cloth_1,   //服装活动
        EActivity_Cloth_2,   //服装活动
        EActivity_Cloth_3,   //服装活动
        EActivity_Cloth_4,   //服装活动
        EActivity_Other_1,   //杂项活动
        EActivity_Other_2,   //杂项活动
        EActivity_Other_3,   //杂项活动
        EActivity_Other_4,   //杂项活动
        EActivity_Horo_1,    //星座1
		EActivity_AUTOMAX
	};
	
	/// <summary>
	/// Levels take 1 to 6, from White to Gold; 0 has no name.
	/// </summary>
	public enum EMaterialLv
	{
	    EMaterial_LV_White = 1,
	    EMaterial_LV_Green,
	    EMaterial_LV_Blue,
	    EMaterial_LV_Purple,
	    EMaterial_LV_Orange,
	    EMaterial_LV_Gold
	};
	
	public enum EMissionLottoLev
	{
	    EMISSION_LOTTOLEV_ONE = 1,
	    EMISSION_LOTTOLEV_TWO,
	    EMISSION_LOTTOLEV_THR,
	    EMISSION_LOTTOLEV_AUTOMAX
	};
	
	/// <summary>
	/// Declared internal, so only code in the same assembly can use it; values run 1 to 4.
	/// </summary>
	internal enum ELadiesStoreCostCurrency
	{
	    ESTORECOST_GOLD = 1,
	    ESTORECOST_GEM,
	    ESTORECOST_STAR,
	    ESTORECOST_RMB
	};
	
	/// <summary>
	/// NONE is 0, the three labels take 1 to 3 and MAX is 4.
	/// </summary>
	internal enum ELadiesStoreLabel
	{
	    ESTORE_LABEL_NONE,
	    ESTORE_LABEL_COMMODITY,
	    ESTORE_LABEL_EXCHANGE,
	    ESTORE_LABEL_GIFT,
	    ESTORE_LABEL_MAX
	};
