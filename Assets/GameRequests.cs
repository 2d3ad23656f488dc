/// <summary>
/// Requests that the scripts send and the generated messages lack, in their form: op set in the constructor.
/// 60xx are the player's own data.
/// </summary>
public class CSAskLadyInfo : GameAssumpsit {
	/// <summary>
	/// Every uid field in these requests starts as an empty string rather than null; the helpers
	/// shown set it from PlayerHelper.mUID just before posting.
	/// </summary>
	public string uid = string.Empty;
	public CSAskLadyInfo() {
		this.op = 6001;
	}
}
public class CSAskCreateLady : GameAssumpsit {
	public string uid = string.Empty;
	public string name = string.Empty;
	public int b64;
	public CSAskCreateLady() {
		this.op = 6002;
	}
}
/// 66xx are the clothes: depot, buying, outfit save, beauty salon.
public class CSAskClothDepot : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskClothDepot() {
		this.op = 6601;
	}
}
public class CSAskBuyCloth : GameAssumpsit {
	public string uid = string.Empty;
	public int cloth;
	public int type;
	public CSAskBuyCloth() {
		this.op = 6602;
	}
}
public class CSAskFriendSaveAvt : GameAssumpsit {
	/// <summary>
	/// Unlike its neighbours this request has no uid, only these two strings, the same pair of
	/// field names that LadiesFriendInfo holds.
	/// </summary>
	public string img = string.Empty;
	public string avt = string.Empty;
	public CSAskFriendSaveAvt() {
		this.op = 6603;
	}
}
public class CSAskChangeAvt : GameAssumpsit {
	/// <summary>
	/// Three ints and no uid; each defaults to 0 if the caller leaves it unset.
	/// </summary>
	public int eyes;
	public int mouth;
	public int adorn;
	public CSAskChangeAvt() {
		this.op = 6604;
	}
}
/// 61xx are the message and prize centres and the sign-ins.
public class CSAskTidings : GameAssumpsit {
	public string uid = string.Empty;
	public int status;
	public CSAskTidings() {
		this.op = 6101;
	}
}
public class CSAskPrize : GameAssumpsit {
	public string uid = string.Empty;
	public int flag;
	public CSAskPrize() {
		this.op = 6102;
	}
}
public class CSAskDailyAttendInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskDailyAttendInfo() {
		this.op = 6103;
	}
}
public class CSAskMonthlyAttendContent : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskMonthlyAttendContent() {
		this.op = 6104;
	}
}
/// 81xx are the lucky draw, the VIP daily prize, the free power, the group buy and the gift codes.
public class CSAskLuckyRoulInit : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskLuckyRoulInit() {
		// Posted by LuckyRoulHelper.OnAskLuckyRoulInit, whose successful reply fills all of that
		// helper's cached draw state.
		this.op = 8101;
	}
}
public class CSAskLuckyRoulDraw : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskLuckyRoulDraw() {
		// On success LuckyRoulHelper updates the free-draw count from this op's reply, as well as
		// money, gems, power and the depot.
		this.op = 8102;
	}
}
public class CSAskLuckyRoulDrawTen : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskLuckyRoulDrawTen() {
		// The ten-draw reply is handled like the single draw, except that the free-draw count is
		// left unchanged.
		this.op = 8103;
	}
}
public class CSAskVIPDailyPrize : GameAssumpsit {
	/// <summary>
	/// Declares no fields of its own; the request is its op alone.
	/// </summary>
	public CSAskVIPDailyPrize() {
		this.op = 8104;
	}
}
public class CSAskDailyPowerInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskDailyPowerInfo() {
		this.op = 8105;
	}
}
public class CSAskGetDailyPower : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskGetDailyPower() {
		this.op = 8106;
	}
}
public class CSAskGroupBuyContent : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskGroupBuyContent() {
		// Posted by GroupBuyHelper.OnAskGroupBuyContent; a successful reply replaces that helper's
		// goods list and buy record.
		this.op = 8107;
	}
}
public class CSAskBuyGroupBuyItem : GameAssumpsit {
	public string uid = string.Empty;
	/// <summary>
	/// Set from the id argument of GroupBuyHelper.OnAskBuyGroupBuyItem.
	/// </summary>
	public int id;
	public CSAskBuyGroupBuyItem() {
		this.op = 8108;
	}
}
public class CSAskUseDCode : GameAssumpsit {
	/// <summary>
	/// Keyed by the code string alone, with no uid.
	/// </summary>
	public string code = string.Empty;
	public CSAskUseDCode() {
		this.op = 8109;
	}
}
/// 642x are the map's chests; 651x my shop's daily clearance-sale mission.
public class CSAskMapChest : GameAssumpsit {
	public string uid = string.Empty;
	public int map;
	public CSAskMapChest() {
		this.op = 6420;
	}
}
public class CSAskLevelChestPrize : GameAssumpsit {
	/// <summary>
	/// Set from nBoxID in LevelChestHelper.OnAskGetLevelChest, which passes a successful reply to
	/// OutpostHelper.OnGetPrizes; the request has no uid field.
	/// </summary>
	public int chestid;
	public CSAskLevelChestPrize() {
		this.op = 6421;
	}
}
public class CSAskDailySaleMission : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskDailySaleMission() {
		this.op = 6512;
	}
}
/// 82xx are the activities: stage-clear gift, online gift, gem investment, feast suit exchange, weal gifts.
public class CSAskMissionGift : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskMissionGift() {
		this.op = 8201;
	}
}
public class CSAskGetMissionGift : GameAssumpsit {
	public string uid = string.Empty;
	public int index;
	public CSAskGetMissionGift() {
		this.op = 8202;
	}
}
public class CSAskOnlineGiftInitialize : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskOnlineGiftInitialize() {
		this.op = 8203;
	}
}
public class CSAskOnlineGiftPrize : GameAssumpsit {
	public string uid = string.Empty;
	public int session;
	public CSAskOnlineGiftPrize() {
		this.op = 8204;
	}
}
public class CSAskInvestContent : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskInvestContent() {
		// Posted by InvestContentHelper.OnAskInvestContent, which reads "time" and the "prizes"
		// array from the reply.
		this.op = 8205;
	}
}
public class CSAskInvestExe : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskInvestExe() {
		// Posted by InvestContentHelper.OnAskInvestExe; its reply sets the count from "times" and
		// the gems from "sgem".
		this.op = 8206;
	}
}
public class CSAskFeastInitialize : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskFeastInitialize() {
		this.op = 8207;
	}
}
public class CSAskFeastExchange : GameAssumpsit {
	public string uid = string.Empty;
	public int id;
	public CSAskFeastExchange() {
		this.op = 8208;
	}
}
public class CSAskWealGiftPrize : GameAssumpsit {
	/// <summary>
	/// The only field; like the level-chest and gift-code requests, this one has no uid.
	/// </summary>
	public int wealid;
	public CSAskWealGiftPrize() {
		this.op = 8209;
	}
}
/// 73xx are the beauty contest and the theme contest; 74xx the outfit magic.
public class CSAskCompetitionRanking : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskCompetitionRanking() {
		this.op = 7309;
	}
}
public class CSAskMagicRoomExeMI : GameAssumpsit {
	public string uid = string.Empty;
	public int id;
	public CSAskMagicRoomExeMI() {
		this.op = 7401;
	}
}
/// 62xx are the friends: the list, the chat poll, search, requests, deleting and chat.
public class CSAskFetchFriendList : GameAssumpsit {
	/// <summary>
	/// No fields beyond op, like CSAskLadiesChat below.
	/// </summary>
	public CSAskFetchFriendList() {
		this.op = 6201;
	}
}
public class CSAskLadiesChat : GameAssumpsit {
	public CSAskLadiesChat() {
		this.op = 6202;
	}
}
public class CSAskFindFriend : GameAssumpsit {
	/// <summary>
	/// The only friends request keyed by a name instead of a uid.
	/// </summary>
	public string name = string.Empty;
	public CSAskFindFriend() {
		this.op = 6203;
	}
}
public class CSAskAddFriend : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskAddFriend() {
		this.op = 6204;
	}
}
public class CSAskAgreeNewFriend : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskAgreeNewFriend() {
		this.op = 6205;
	}
}
public class CSAskRefuseFriend : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskRefuseFriend() {
		this.op = 6206;
	}
}
public class CSAskDelFriend : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskDelFriend() {
		this.op = 6207;
	}
}
public class CSAskSendChat : GameAssumpsit {
	/// <summary>
	/// These two strings take the place of uid; both start empty rather than null.
	/// </summary>
	public string to = string.Empty;
	public string txt = string.Empty;
	public CSAskSendChat() {
		this.op = 6208;
	}
}
