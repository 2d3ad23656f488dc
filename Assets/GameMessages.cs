/*
 * Declares message types that all derive from GameAssumpsit and carry only public fields. Most
 * classes prefixed CS set the inherited op field to a fixed number in their constructor. SC
 * classes leave op untouched, except SCLadyShopInfo, which sets 6502, the same number
 * CSAskOtherLadyShopInfo uses. Many types come in request and response pairs whose fields echo
 * each other, such as mission, indx or iid. Every string field starts as string.Empty, and every
 * list, array and nested ItemDesc except SCRetShopDailyMissionPrize.orders is allocated up front,
 * so a fresh instance holds empties and zeros rather than nulls.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// The op value is assigned in the constructor, and C# runs an object initializer after the
/// constructor, so new CSAskMissionBuyTip { op = x } would replace 6410 with x. The same holds for
/// every CS class here.
/// </summary>
public class CSAskMissionBuyTip : GameAssumpsit {
	public int mission;
	public int mod;
	public CSAskMissionBuyTip() {
		this.op = 6410;
	}
}
/// <summary>
/// The constructor is empty, so op keeps whatever value the base type gives it; mission is echoed
/// from the request, and gold and gem are two separate int amounts.
/// </summary>
public class SCRetMissionBuyTip : GameAssumpsit {
	public int mission;
	public int gold;
	public int gem;
	public SCRetMissionBuyTip() {
	}
}
public class CSAskOutpostPrize : GameAssumpsit {
	public int outpostid;
	public CSAskOutpostPrize() {
		this.op = 6411;
	}
}
/// <summary>
/// The random and the other-lady requests carry the same single uid field and differ only in op,
/// 6501 against 6502.
/// </summary>
public class CSAskRandomLadyShopInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskRandomLadyShopInfo() {
		this.op = 6501;
	}
}
public class CSAskOtherLadyShopInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskOtherLadyShopInfo() {
		this.op = 6502;
	}
}
/// <summary>
/// This is the only response type here whose constructor sets op, and it uses 6502, the number of
/// CSAskOtherLadyShopInfo, so op alone cannot tell this response from that request.
/// </summary>
public class SCLadyShopInfo : GameAssumpsit {
	public int result;
	public int floor;
	public int carpet;
	public string uid = string.Empty;
	public string name = string.Empty;
	/// <summary>
	/// slots and price each start as six zeros. Nothing here keeps the two arrays the same length
	/// if either field is reassigned.
	/// </summary>
	public int[] slots = new int[6];
	public int[] price = new int[6];
	public SCLadyShopInfo() {
		this.op = 6502;
	}
}
public class CSModifyShopFloor : GameAssumpsit {
	public int floor;
	public string uid = string.Empty;
	public CSModifyShopFloor() {
		this.op = 6507;
	}
}
/// <summary>
/// The result, floor and money fields echo the request's floor; the carpet response has the same
/// shape with carpet in place of floor.
/// </summary>
public class SCRetModifyShopFloor : GameAssumpsit {
	public int result;
	public int floor;
	public int money;
	public SCRetModifyShopFloor() {
	}
}
public class CSModifyShopCarpet : GameAssumpsit {
	public int carpet;
	public string uid = string.Empty;
	public CSModifyShopCarpet() {
		this.op = 6508;
	}
}
public class SCRetModifyShopCarpet : GameAssumpsit {
	public int result;
	public int carpet;
	public int money;
	public SCRetModifyShopCarpet() {
	}
}
/// <summary>
/// indx, iid and price are echoed in SCAddOnlineSaleResult, which adds result and oiid.
/// </summary>
public class CSAskAddOnlineSale : GameAssumpsit {
	public int indx;
	public int iid;
	public int price;
	public string uid = string.Empty;
	public CSAskAddOnlineSale() {
		this.op = 6509;
	}
}
public class SCAddOnlineSaleResult : GameAssumpsit {
	public int result;
	public int indx;
	public int iid;
	public int price;
	public int oiid;
	public SCAddOnlineSaleResult() {
	}
}
public class CSAskOffOnlineSale : GameAssumpsit {
	public int indx;
	public string uid = string.Empty;
	public CSAskOffOnlineSale() {
		this.op = 6510;
	}
}
/// <summary>
/// The off-sale response returns iid although the request sends only indx and uid.
/// </summary>
public class SCOffOnlineSaleResult : GameAssumpsit {
	public int result;
	public int indx;
	public int iid;
	public SCOffOnlineSaleResult() {
	}
}
/// <summary>
/// askeruid and owneruid are separate strings, and both stay empty until the sender fills them.
/// </summary>
public class CSAskBuyOnlineGoods : GameAssumpsit {
	public int indx;
	public int iid;
	public int price;
	public string askeruid = string.Empty;
	public string owneruid = string.Empty;
	public CSAskBuyOnlineGoods() {
		this.op = 6511;
	}
}
/// <summary>
/// The response names its owner field oweruid; the request names it owneruid.
/// </summary>
public class SCBuyOnlineSaleResult : GameAssumpsit {
	public int result;
	public int indx;
	public int iid;
	public int price;
	public string oweruid = string.Empty;
	public SCBuyOnlineSaleResult() {
	}
}
public class CSAskOnlineWhoisInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskOnlineWhoisInfo() {
		this.op = 6504;
	}
}
/// <summary>
/// The online reply has slots and price, while the offline reply below has slots and num, plus
/// floor, carpet and time; every array in both starts as six zeros.
/// </summary>
public class SCRetOnlineWhoisInfo : GameAssumpsit {
	public int result;
	public int[] slots = new int[6];
	public int[] price = new int[6];
	public SCRetOnlineWhoisInfo() {
	}
}
public class CSAskOfflineWhoisInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskOfflineWhoisInfo() {
		this.op = 6503;
	}
}
public class SCRetOfflineWhoisInfo : GameAssumpsit {
	public int result;
	public int floor;
	public int carpet;
	public int time;
	public int[] slots = new int[6];
	public int[] num = new int[6];
	public SCRetOfflineWhoisInfo() {
	}
}
/// <summary>
/// ids and num start as six zeros each, so a sender that fills fewer entries still sends length six
/// unless it replaces the arrays.
/// </summary>
public class CSAskOfflineShopSale : GameAssumpsit {
	public string uid = string.Empty;
	public int[] ids = new int[6];
	public int[] num = new int[6];
	public CSAskOfflineShopSale() {
		this.op = 6505;
	}
}
public class SCRetOfflineShopSale : GameAssumpsit {
	public int result;
	public int time;
	public SCRetOfflineShopSale() {
	}
}
public class CSAskOfflineShopPrize : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskOfflineShopPrize() {
		this.op = 6506;
	}
}
public class SCRetOfflineShopPrize : GameAssumpsit {
	public int result;
	public int param;
	public SCRetOfflineShopPrize() {
	}
}
public class CSAskABeautyLady : GameAssumpsit {
	public CSAskABeautyLady() {
		this.op = 7302;
	}
}
public class SCRetBeautyLady : GameAssumpsit {
	public int free;
	public int use;
	public int ts;
	/// <summary>
	/// usr starts empty, so a response with no entries still gives callers a list to iterate rather
	/// than null.
	/// </summary>
	public List<LadyBeautyInfo> usr = new List<LadyBeautyInfo>();
	public SCRetBeautyLady() {
	}
}
public class CSAskBeautyLadyEva : GameAssumpsit {
	public string oid = string.Empty;
	public CSAskBeautyLadyEva() {
		this.op = 7303;
	}
}
public class SCRetBeautyLadyEva : GameAssumpsit {
	public int eva;
	public int free;
	public int time;
	public SCRetBeautyLadyEva() {
	}
}
public class CSAskJoinBeautyContest : GameAssumpsit {
	/// <summary>
	/// b64 starts at 1, while every other int field in these types starts at 0.
	/// </summary>
	public int b64 = 1;
	public string name = string.Empty;
	public string avt = string.Empty;
	public CSAskJoinBeautyContest() {
		this.op = 7301;
	}
}
/// <summary>
/// This response declares no fields, so it carries only what GameAssumpsit declares.
/// </summary>
public class SCRetJoinBeautyContest : GameAssumpsit {
	public SCRetJoinBeautyContest() {
	}
}
public class CSAskLastWeenkRanking : GameAssumpsit {
	public CSAskLastWeenkRanking() {
		this.op = 7304;
	}
}
/// <summary>
/// The last-week and today ranking responses share the same shape: an own int plus a list of
/// LadiesBeautyContestScore that starts empty.
/// </summary>
public class SCRetLastWeekRanking : GameAssumpsit {
	public int own;
	public List<LadiesBeautyContestScore> ranking = new List<LadiesBeautyContestScore>();
	public SCRetLastWeekRanking() {
	}
}
public class CSAskBeautyTodayRanking : GameAssumpsit {
	public CSAskBeautyTodayRanking() {
		this.op = 7305;
	}
}
public class SCRetBeautyTodayRanking : GameAssumpsit {
	public int own;
	public List<LadiesBeautyContestScore> ranking = new List<LadiesBeautyContestScore>();
	public SCRetBeautyTodayRanking() {
	}
}
public class CSAskRaterPrize : GameAssumpsit {
	public CSAskRaterPrize() {
		this.op = 7307;
	}
}
/// <summary>
/// smoney and sgem sit beside money and eva as separate ints, each defaulting to zero.
/// </summary>
public class SCRetRaterPrize : GameAssumpsit {
	public int money;
	public int smoney;
	public int sgem;
	public int eva;
	public int ts;
	public SCRetRaterPrize() {
	}
}
public class CSAskBeautyTheme : GameAssumpsit {
	public CSAskBeautyTheme() {
		this.op = 7306;
	}
}
public class SCRetBeautyTheme : GameAssumpsit {
	public int time;
	public int ts;
	public string theme = string.Empty;
	public SCRetBeautyTheme() {
	}
}
public class CSAskDailyExchangeTheme : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskDailyExchangeTheme() {
		this.op = 6907;
	}
}
/// <summary>
/// theme and param are two independent lists, both empty at construction, and nothing here ties
/// their lengths together.
/// </summary>
public class SCRetDailyExchangeTheme : GameAssumpsit {
	public bool flag;
	public int id;
	public List<int> theme = new List<int>();
	public List<int> param = new List<int>();
	public SCRetDailyExchangeTheme() {
	}
}
public class CSAskDailyExchange : GameAssumpsit {
	public int theme;
	public string uid = string.Empty;
	public CSAskDailyExchange() {
		this.op = 6908;
	}
}
public class SCRetDailyExchange : GameAssumpsit {
	public int stars;
	public SCRetDailyExchange() {
	}
}
public class CSAskChallengeAvtInfo : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskChallengeAvtInfo() {
		this.op = 7201;
	}
}
public class SCRetChallengeAvtInfo : GameAssumpsit {
	public int score;
	public int times;
	public string avt = string.Empty;
	public SCRetChallengeAvtInfo() {
	}
}
/// <summary>
/// name and avt stay empty strings unless set, and score defaults to zero.
/// </summary>
public class CSAskChallengeCommitAvt : GameAssumpsit {
	public int score;
	public string uid = string.Empty;
	public string name = string.Empty;
	public string avt = string.Empty;
	public CSAskChallengeCommitAvt() {
		this.op = 7202;
	}
}
public class SCRetChallengeCommitAvt : GameAssumpsit {
	public SCRetChallengeCommitAvt() {
	}
}
public class CSAskChallengeWithSB : GameAssumpsit {
	public string uid = string.Empty;
	public string defier = string.Empty;
	public CSAskChallengeWithSB() {
		this.op = 7203;
	}
}
/// <summary>
/// Paired fields such as score and sscore, or avt and savt, are separate values, all zero or empty
/// until filled.
/// </summary>
public class SCRetChallengeResult : GameAssumpsit {
	public int win;
	public int star;
	public int times;
	public int sscore;
	public int score;
	public string savt = string.Empty;
	public string uid = string.Empty;
	public string avt = string.Empty;
	public string name = string.Empty;
	public SCRetChallengeResult() {
	}
}
/// <summary>
/// The CS classes here without a constructor leave op at whatever the base class leaves it.
/// </summary>
public class CSAskCompetitionTheme : GameAssumpsit {
	public CSAskCompetitionTheme() {
		this.op = 7308;
	}
}
public class SCRetCompetitionTheme : GameAssumpsit {
	public List<int> themes = new List<int>();
	public SCRetCompetitionTheme() {
	}
}
/// <summary>
/// Holds the same score, uid and name fields as CSAskChallengeCommitAvt but no avt.
/// </summary>
public class CSAskCompetitionCommitScore : GameAssumpsit {
	public int score;
	public string uid = string.Empty;
	public string name = string.Empty;
}
public class SCRetCompetitionCommitScore : GameAssumpsit {
	public SCRetCompetitionCommitScore() {
	}
}
public class SCRetCompetitionRanking : GameAssumpsit {
	public int mineranking;
	public List<LadiesCompetitionScore> ranking = new List<LadiesCompetitionScore>();
	public SCRetCompetitionRanking() {
	}
}
/// <summary>
/// The fields match CSAskChallengeCommitAvt exactly, though the types are unrelated beyond the
/// shared base.
/// </summary>
public class CSAskJoinFlashing : GameAssumpsit {
	public int score;
	public string uid = string.Empty;
	public string name = string.Empty;
	public string avt = string.Empty;
}
public class SCRetJoinFlashing : GameAssumpsit {
	public SCRetJoinFlashing() {
	}
}
public class SCRetFlashingRanking : GameAssumpsit {
	public int ranking;
	public List<LadiesFlashingScore> flashingranking = new List<LadiesFlashingScore>();
	public SCRetFlashingRanking() {
	}
}
/// <summary>
/// This class declares nothing, so an instance carries only the base type's members.
/// </summary>
public class CSAskLastFlashingRanking : GameAssumpsit {
}
public class SCRetLastFlashingRanking : GameAssumpsit {
	public List<LadiesFlashingScore> ranking = new List<LadiesFlashingScore>();
	public SCRetLastFlashingRanking() {
	}
}
public class CSAskStoreContent : GameAssumpsit {
	public CSAskStoreContent() {
		this.op = 8001;
	}
}
public class SCRetStoreContent : GameAssumpsit {
	public List<LadiesStoreGoods> ltGoods = new List<LadiesStoreGoods>();
	public SCRetStoreContent() {
	}
}
public class CSAskStoreBuy : GameAssumpsit {
	public int iid;
	public string uid = string.Empty;
	public CSAskStoreBuy() {
		this.op = 8002;
	}
}
/// <summary>
/// item is a list, so one purchase response can hold several ItemDesc entries beside a single
/// currency and price.
/// </summary>
public class SCRetStoreBuy : GameAssumpsit {
	public int currency;
	public int price;
	public List<ItemDesc> item = new List<ItemDesc>();
	public SCRetStoreBuy() {
	}
}
public class CSAskHeartArenaMatchInfo : GameAssumpsit {
	public CSAskHeartArenaMatchInfo() {
		this.op = 6309;
	}
}
public class SCRetHeartArenaMatchInfo : GameAssumpsit {
	public int type;
	public int cost;
	public SCRetHeartArenaMatchInfo() {
	}
}
public class CSAskJoinHeartMatch : GameAssumpsit {
	public string uid = string.Empty;
	public CSAskJoinHeartMatch() {
		this.op = 6301;
	}
}
/// <summary>
/// gems and cloth start empty and token is an empty string until a response fills them.
/// </summary>
public class SCRetJoinHeartMatch : GameAssumpsit {
	public int cost;
	public int honor;
	public string token = string.Empty;
	public List<int> gems = new List<int>();
	public List<int> cloth = new List<int>();
	public SCRetJoinHeartMatch() {
	}
}
public class SCRetHeartArenaRanking : GameAssumpsit {
	public List<LadiesHeartArenaRankingScore> ranking = new List<LadiesHeartArenaRankingScore>();
	public SCRetHeartArenaRanking() {
	}
}
public class SCRetMonthlyContent : GameAssumpsit {
	public int days;
	public int flag;
	public List<LadiesMonthlyAttendCtx> ctx = new List<LadiesMonthlyAttendCtx>();
	public SCRetMonthlyContent() {
	}
}
/// <summary>
/// item is allocated at construction, so reading its fields on a fresh response does not hit a
/// null.
/// </summary>
public class SCRetMontylyAttend : GameAssumpsit {
	public int result;
	public int day;
	public int vipgem;
	public ItemDesc item = new ItemDesc();
	public SCRetMontylyAttend() {
	}
}
/// <summary>
/// day and cost default to zero; item follows the same allocate-up-front rule as the attend
/// response.
/// </summary>
public class SCRetMonthlyReAttend : GameAssumpsit {
	public int day;
	public int cost;
	public ItemDesc item = new ItemDesc();
	public SCRetMonthlyReAttend() {
	}
}
public class SCRetDwarfTreasureCtx : GameAssumpsit {
	public List<DwarfTreasureCtx> ctx = new List<DwarfTreasureCtx>();
	public SCRetDwarfTreasureCtx() {
	}
}
public class SCRetGetAchievePrize : GameAssumpsit {
	public int aid;
	public ItemDesc item = new ItemDesc();
	public SCRetGetAchievePrize() {
	}
}
public class SCRetSuitHornorInitialize : GameAssumpsit {
	public List<LadiesAchieveSuitStatus> info = new List<LadiesAchieveSuitStatus>();
	public SCRetSuitHornorInitialize() {
	}
}
public class SCRetGetSuitPrize : GameAssumpsit {
	public int sid;
	public ItemDesc item = new ItemDesc();
	public SCRetGetSuitPrize() {
	}
}
public class SCRetMaterialDepotInitialize : GameAssumpsit {
	public List<LadiesAsset> info = new List<LadiesAsset>();
	public SCRetMaterialDepotInitialize() {
	}
}
/// <summary>
/// item is created at construction, so time and cost sit beside an ItemDesc that is never null on a
/// fresh instance.
/// </summary>
public class SCRetMagicRoomExeMI : GameAssumpsit {
	public int time;
	public int cost;
	public ItemDesc item = new ItemDesc();
	public SCRetMagicRoomExeMI() {
	}
}
public class SCRetShopDailyMissionPrize : GameAssumpsit {
	public int sgold;
	/// <summary>
	/// orders is typed as System.Array and has no initializer, so it is null until assigned, unlike
	/// the prize list below it.
	/// </summary>
	public Array orders;
	public int superOrder;
	public List<ItemDesc> prize = new List<ItemDesc>();
	public SCRetShopDailyMissionPrize() {
	}
}
public class SCRetBStreetShopping : GameAssumpsit {
	public int lucky;
	public int power;
	public List<ItemDesc> prize = new List<ItemDesc>();
	public SCRetBStreetShopping() {
	}
}
/// <summary>
/// This has the same shape as SCRetBStreetShopping without lucky, and prize again starts as an
/// empty list.
/// </summary>
public class SCRetBStreetTenShopping : GameAssumpsit {
	public int power;
	public List<ItemDesc> prize = new List<ItemDesc>();
	public SCRetBStreetTenShopping() {
	}
}
public class SCRetMissionSEvaLotto : GameAssumpsit {
	public int gems;
	/// <summary>
	/// prize is a single ItemDesc, not a list, created at construction so gems and prize are both
	/// usable on a fresh instance.
	/// </summary>
	public ItemDesc prize = new ItemDesc();
	public SCRetMissionSEvaLotto() {
	}
}
