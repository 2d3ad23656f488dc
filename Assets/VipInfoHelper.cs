/*
 * Holds VIP data from a server response: privileges and exp per level, and discount gift vouchers.
 * It also asks for the daily VIP prize. InitialziePrivilege clears and rebuilds all three
 * dictionaries, so the getters find data only after it has run, and they return 0 or null for
 * unknown keys. Gifts are defined from vipSaleCtx first, and vipSaleList then fills usage for ids
 * already defined. OnAskDialyPrize posts a request and, on success, writes the returned gem and
 * gold to PlayerHelper.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class VipInfoHelper : Singleton<VipInfoHelper> {

	public class VipPrivilege
	{
		public int		mClothMake;					//裁缝铺高级缝纫机
		public int		mMiRoomFreeTime;			//米行房间购米优惠
		public int		mHuanRoomFreeTime;			//还米房免费还米房
		public int		mStreetAddPrize;			//街道的采集材料收获数量
		public int		mMonthlyAttendPrizeGem;		//每月签到赛领取钻石数
		public int		mOnlineSale;				//在线商铺出售商品差价分成
		public int		mOnlineBuy;					//在线商铺购买商品优惠折扣
		public int		mPowerBuy;					//在线商铺购买体力优惠折扣
		public int		mOneVsOne;					//擂台赛体力收集状态加速倍数
		public int		mClothSale;					//裁缝铺销售服装价格浮动差价
		public int		mDailyGold;					//每天额外签到获取金币数
	}

	/// <summary>
	/// id, sale, rate and viplv come from vipSaleCtx. use and day come from vipSaleList and stay 0
	/// when the id is not listed there.
	/// </summary>
	public class VipGift
	{
		public int 	id;
		public int 	sale;
		public int 	rate;
		public int 	viplv;
		public int 	use;
		public int 	day;
	}

	/// <summary>
	/// Keys are VIP levels and values are each level's "lvlup" entry.
	/// </summary>
	public  Dictionary<int,int>			mVipLevInfo		= new Dictionary<int, int>() ;  				//VIP等级信息
	public  Dictionary<int,VipPrivilege> mVipPrivilegeInfo	= new Dictionary<int, VipPrivilege>();	 	//VIP特权信息
	public  Dictionary<int,VipGift> mVipGiftInfo = new Dictionary<int, VipGift>();		//VIP礼包信息

	public int mVipPrizeFlag = 0;	//VIP奖励是否领取。 1：领取 0:未领取

	/// <summary>
	/// The request is posted with a timeout of 10000, and cb may be null.
	/// </summary>
	public void OnAskDialyPrize(System.Action<JObject> cb){

		CSAskVIPDailyPrize req = new CSAskVIPDailyPrize();
		UnityHttpHelper.InStance().Post(req,10000,(JObject resp)=>{
						
			int result = (int)resp["result"];
			if(result == (int)E_EACT.E_EACT_SUCCEED)
			{
                // The returned sgold and sgem values are passed straight to SetMoney and SetGem.
                int gold = int.Parse(resp["sgold"].ToString());
                int gem = int.Parse(resp["sgem"].ToString());
                Singleton<PlayerHelper>.InStance().SetGem(gem);
                Singleton<PlayerHelper>.InStance().SetMoney(gold);
			}
			// The flag is reset to 0 whatever the result, so a failed request also marks the prize
			// as taken.
			mVipPrizeFlag = 0;
			if(cb!=null)
				cb(resp);
		});
	}

	public	void InitialziePrivilege(JToken resp)     //初始化V特权信息
	{
		// Clearing first means a repeated call replaces the cached data rather than merging with
		// it.
		mVipPrivilegeInfo.Clear ();
		this.mVipGiftInfo.Clear ();
		VipPrivilege privilege = null;
		mVipLevInfo.Clear ();
		int explev = 0;
		int viplev = 0; 
		// Sets the flag from "prize" (1 means claimed, 0 means unclaimed).
		mVipPrizeFlag = int.Parse(resp["prize"].ToString());
		JArray vipListArr = JArray.Parse(resp["ctx"].ToString());
		for(int i = 0 ; i < vipListArr.Count ; i ++)
		{
			JObject levelInfo = JObject.Parse(vipListArr[i].ToString());
			privilege = new VipPrivilege();
			viplev = (int)levelInfo["lv"];
			privilege.mClothMake          = (int)levelInfo["MakeClothLucky"];
			privilege.mMiRoomFreeTime     = (int)levelInfo["MiFreeCount"];
			privilege.mHuanRoomFreeTime   = (int)levelInfo["HuanFreeCount"];
			privilege.mStreetAddPrize     = (int)levelInfo["BusinessMaterialCount"];
			privilege.mMonthlyAttendPrizeGem = (int)levelInfo["GemPerDay"];
			privilege.mOnlineSale         = (int)levelInfo["OnlineSale"];
			privilege.mOnlineBuy          = (int)levelInfo["OnlineBuy"];
			privilege.mPowerBuy           = (int)levelInfo["PowerBuy"];
			privilege.mOneVsOne           = (int)levelInfo["OneOnOne"];
			privilege.mClothSale          = (int)levelInfo["ClothSale"];
			privilege.mDailyGold          = (int)levelInfo["GoldPerDay"];
			// Dictionary.Add throws if a response lists the same "lv" twice.
			mVipPrivilegeInfo.Add(viplev,privilege);
			
			explev = (int)levelInfo["lvlup"];		
			mVipLevInfo.Add(viplev,explev);
		}


		JArray vipSaleCtx = JArray.Parse(resp["vipSaleCtx"].ToString());
		for(int i = 0 ; i < vipSaleCtx.Count ; i ++)
		{
			VipGift vdata = new VipGift();
			vdata.id = int.Parse(vipSaleCtx[i]["id"].ToString());
			vdata.sale = int.Parse(vipSaleCtx[i]["sale"].ToString());
			vdata.rate = int.Parse(vipSaleCtx[i]["rate"].ToString());
			vdata.viplv = int.Parse(vipSaleCtx[i]["viplv"].ToString());
			// Gift ids must be unique in vipSaleCtx, because Add throws on a repeated id.
			this.mVipGiftInfo.Add(vdata.id,vdata);
		}

		JArray vipSaleList = JArray.Parse(resp["vipSaleList"].ToString());
		for(int i = 0 ; i < vipSaleList.Count ; i ++)
		{
			int id = int.Parse(vipSaleList[i]["id"].ToString());
			// A vipSaleList entry whose id has no definition in vipSaleCtx is logged and skipped.
			if(!this.mVipGiftInfo.ContainsKey(id))
			{
				Debug.Log("无法查找到id:" + id + "的vip打折礼券信息");
				continue;
			}
			this.mVipGiftInfo[id].use = int.Parse(vipSaleList[i]["use"].ToString());
			this.mVipGiftInfo[id].day = int.Parse(vipSaleList[i]["day"].ToString());
		}
	}

	/// <summary>
	/// An unknown level returns 0, which looks the same as a level whose stored value is 0.
	/// </summary>
	public	int GetVipLevExp(int lv)// 获取Vip等级经验
	{
	   if(this.mVipLevInfo.ContainsKey(lv))
		{
		   return this.mVipLevInfo[lv];
		}
		return 0;
	}

	/// <summary>
	/// Returns null for an unknown level, so callers must check before reading fields.
	/// </summary>
	public VipPrivilege	GetVipPrivilege(int lv)// 获取Vip特权
	{
		if(this.mVipPrivilegeInfo.ContainsKey(lv))
		{
			return this.mVipPrivilegeInfo[lv];
		}
		return null;
	}
	
	public VipGift GetVipGift(int id)
	{
		if(this.mVipGiftInfo.ContainsKey(id))
		{
			return this.mVipGiftInfo[id];
		}
		return null;
	}
}
