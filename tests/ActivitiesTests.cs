/*
 * Xunit tests that start a named player on the world map with an optionally edited seed, open the
 * events window (Panel-HuoDong) and its tabs, and check labels, badges, server state and client
 * helpers after each click. Every test goes through WithEvents, which hands the seed editor to
 * OnMap and then waits for the activity list, so each one starts with activities loaded. OpenPage
 * then opens the window and one tab under Hub. Results are read both from game.Server.State and
 * from the client singletons, such as the gem count in PlayerHelper, so that both sides are
 * checked to agree. Two tests leave the events window and reach the feast suit exchange and the
 * first top-up window straight from the map.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// The events window and its pages, the feast suit exchange and the first top-up gift, reached from the world map.
/// </summary>
public class ActivitiesTests
{
    /// <summary>
    /// Path prefixes for Click, Text and Shown; each page path in the tests nests under Hub, e.g.
    /// Hub + "m_WindowList[4]/" for the presents page.
    /// </summary>
    const string Map = "Panel-WorldMapWindow/";
    const string Hub = "Panel-HuoDong/m_WindowList[0]/";

    /// <summary>A named player on the world map, once the activity list is in.</summary>
    static Game WithEvents(Action<JObject> seed = null)
    {
        Game game = OnMap(seed);
        // Waiting here means no test opens the events window before ActivitiesHelper holds at
        // least one activity.
        game.Until(() => ActivitiesHelper.InStance().mActivities.Count > 0, "the activity list");
        return game;
    }

    static void OpenPage(Game game, string tab)
    {
        // Once the window shows, tab is a child name under Hub's Part/Grid such as "Invest" or
        // "Present"; the page it opens is one of the m_WindowList entries under Hub.
        game.Click(Map + "Btn_HuoDong");
        game.Until(() => Shown("Panel-HuoDong"), "the events window");
        game.Click(Hub + "Part/Grid/" + tab);
    }

    static void End(JObject s, int id, double seconds)
    {
        // Sets the end of every activity in s whose id matches to now plus seconds, so End(s, 12,
        // -60) ends activity 12 a minute ago; an id with no match leaves s unchanged, and s must
        // hold an "activities" array for the loop to run.
        foreach (JToken a in s["activities"])
            if ((int)a["id"] == id) a["end"] = DateTime.Now.AddSeconds(seconds);
    }

    [Fact]
    public void EventsWindowShowsTheRunningActivitiesOnly()
    {
        // Activity 12 is the one behind the map's Invest button (the countdown test sets its end
        // and reads m_Button_Invest), so ending it a minute ago is what should hide the Invest tab
        // checked below.
        using (Game game = WithEvents(s => { End(s, 12, -60); s["enliven"]["flag"] = 0; }))
        {
            game.Until(() => GameData.m_PrizeCenter.Count == 1, "the prize centre");
            // liveness prize 1 is reached (20 of 35 points) and not taken: both badges show
            Assert.True(Shown(Map + "Btn_HuoDong/m_Sign_Obj"));
            OpenPage(game, "Singer");
            Assert.True(Shown("Panel-HuoDong/m_TipList[1]"));
            Assert.False(Shown(Hub + "Part/Grid/Invest"));
            Assert.False(Shown(Hub + "Part/Grid/Cloth_2"));
            Assert.True(Shown("Panel-HuoDong/m_TipList[3]"));
            // The label and AttireAbate.m_nAbate must agree: a discount of 8 shows as 全场8折.
            Assert.Equal("全场8折", game.Text("Panel-HuoDong/Abate/m_Label_Abate"));
            Assert.Equal(8, AttireAbate.m_nAbate);
            Assert.Equal("人民歌手", game.Text(Hub + "m_SuitShowing_Obj/mLabelTitle"));
            Assert.Equal("星空礼服", game.Text(Hub + "m_SuitShowing_Obj/mGirl/DRESS"));
            game.Click(Hub + "m_SuitShowing_Obj/Btn_Back");
            // Back from the suit showing, the Cloth_1 tab fills the clothes page; its list ends
            // before element 3.
            game.Click(Hub + "Part/Grid/Cloth_1");
            Assert.Equal("活动期间完成关卡有机会获得以下时装", game.Text(Hub + "mClothObj/mLabelContent"));
            Assert.Equal("珍珠项链", game.Text(Hub + "mClothObj/mElementList[2]/mLabelName"));
            Assert.False(Shown(Hub + "mClothObj/mElementList[3]"));
            // the window's tabs open their page and clear its badge
            game.Click("Panel-HuoDong/m_ButtonList[3]");
            // Shown gets Hub without its trailing slash so that it names the hub page object
            // itself, which must be hidden once page 3 is open.
            Assert.True(Shown("Panel-HuoDong/m_WindowList[3]") && !Shown(Hub.TrimEnd('/')));
            Assert.False(Shown("Panel-HuoDong/m_TipList[3]"));
        }
    }

    [Fact]
    public void TheActivityTheServerNamesPopsUpOnEntering()
    {
        // Mission 15 is seeded as cleared with 90 points and actshow names activity 21; the popup
        // is the hub's mClothObj page opened alone, without the tab list (Part hidden), and
        // PlayerHelper.mActShow reads 0 once it has shown.
        using (Game game = WithEvents(s => { s["missions"] = JArray.Parse("[{id:15,score:90,avt:''}]"); s["actshow"] = 21; }))
        {
            game.Until(() => Shown(Hub + "mClothObj"), "the popup");
            Assert.Equal("冬日时装节", game.Text(Hub + "mClothObj/mLabelTitle"));
            Assert.False(Shown(Hub + "Part"));
            Assert.Equal(0, Singleton<PlayerHelper>.InStance().mActShow);
        }
    }

    [Fact]
    public void PresentsPageDressesTheGirlAndLeadsToTheMallsPresentsAndBackToTheMap()
    {
        using (Game game = WithEvents())
        {
            string page = Hub + "m_WindowList[4]/";
            OpenPage(game, "Present");
            // The girl on the presents page is dressed from the page's data: shoes by name, and
            // the special piece and overcoat by being shown.
            Assert.Equal("粉色高跟鞋", game.Text(page + "m_Girl_Obj/SHOOES"));
            Assert.True(Shown(page + "m_Girl_Obj/SPECIAL") && Shown(page + "m_Girl_Obj/OVERCOAT"));
            // Btn_ToMall must open only the mall's page 3, not page 0, the gem pay window or the
            // map; closing the mall must bring back both the map panel and the Level-WorldMap
            // object.
            game.Click(page + "Btn_ToMall");
            Assert.True(Shown("Panel-MallWindow/m_PageList[3]"));
            Assert.False(Shown("Panel-MallWindow/m_PageList[0]") || Shown("Panel-MallWindow/PayGemWindow") || Shown("Panel-WorldMapWindow"));
            game.Click("Panel-MallWindow/Btn_Close");
            game.Until(() => Shown("Panel-WorldMapWindow") && Shown("Level-WorldMap"), "the world map");
            Assert.False(Shown("Panel-MallWindow"));
        }
    }

    [Fact]
    public void VipCouponsAboveThePlayersLevelTakeNoClicks()
    {
        using (Game game = WithEvents(s =>
        {
            // The player is VIP 1; coupon 1 (9折, needs VIP 1) is usable and coupon 2 (8折, needs
            // VIP 3) is not, so its toggle shows the VIP3 notice instead of its name and a click
            // on it is expected to throw ArgumentException.
            s["viplev"] = 1;
            s["vipsale"] = JArray.Parse("[{id:1,sale:9,rate:1,viplv:1},{id:2,sale:8,rate:1,viplv:3}]");
            s["vipsalelist"] = JArray.Parse("[{id:1,use:1,day:3600},{id:2,use:1,day:3600}]");
        }))
        {
            string page = Hub + "m_WindowList[5]/";
            OpenPage(game, "VipCoupon");
            game.Until(() => game.Text(page + "toggleList[1]") == "VIP3及以上可用", "the coupons");
            Assert.StartsWith("9折券", game.Text(page + "toggleList[0]"));
            Assert.Throws<ArgumentException>(() => game.Click(page + "toggleList[1]"));
            // Btn_Use also rejects clicks until a usable coupon is picked; after picking coupon 0
            // the button becomes enabled and coupon 2's toggle stays off.
            Assert.Throws<ArgumentException>(() => game.Click(page + "Btn_Use"));
            game.Click(page + "toggleList[0]");
            game.Until(() => Program.Find(page + "Btn_Use").GetComponent<UIButton>().isEnabled, "the use button");
            Assert.False(Program.Find(page + "toggleList[1]").GetComponent<UIToggle>().value);
        }
    }

    [Fact]
    public void StageClearDayIsClaimedOnceAfterItsStage()
    {
        // Mission 1 cleared with 92 points makes day 0 of the stage-clear gifts claimable; day 1
        // stays locked with an hours, minutes and seconds clock and a line break before 开启, while
        // day 3, two days off, gives a day count.
        using (Game game = WithEvents(s => s["missions"] = JArray.Parse("[{id:1,score:92,avt:''}]")))
        {
            string day = Hub + "m_WindowList[0]/m_ElementList[";
            OpenPage(game, "LevelPrize");
            game.Until(() => Shown(day + "0]/m_GetSign"), "today's gift");
            Assert.Equal("(今日是第1天)", game.Text(Hub + "m_WindowList[0]/m_Label_Today"));
            Assert.True(Shown(day + "1]/m_BlackObj"));
            Assert.Matches("^[0-2][0-9]:[0-5][0-9]:[0-5][0-9]后\n开启$", game.Text(day + "1]/m_Label_Limit"));
            Assert.Equal("2天后开启", game.Text(day + "3]/m_Label_Limit"));
            Assert.Throws<ArgumentException>(() => game.Click(day + "1]/m_Button_BG"));

            // Claiming day 0 sets the server's missiongift mask to 2, adds one item 1002 to the
            // depot and names it in the item window; a second click on the claimed day is expected
            // to throw.
            game.Click(day + "0]/m_Button_BG");
            game.Until(() => Shown(day + "0]/m_HasGetSign"), "the claimed mark");
            Assert.Equal("粉色小外套 x1", game.Text("Panel-ItemGetWindow/m_Item/m_Label_Name"));
            Assert.Equal(2, (int)game.Server.State["missiongift"]["mask"]);
            Assert.Equal(1, Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(1002).nNum);
            Assert.Throws<ArgumentException>(() => game.Click(day + "0]/m_Button_BG"));
        }
    }

    [Fact]
    public void OnlineGiftCountsDownThenIsClaimedOnce()
    {
        // The first online gift is seeded to come due after 5 seconds, so the countdown reads at
        // most 00:00:05 and the claim button rejects clicks until the label turns to 领取.
        using (Game game = WithEvents(s => s["onlinegift"]["gifts"][0]["time"] = 5))
        {
            string page = Hub + "m_WindowList[8]/";
            game.Until(() => Singleton<OnlineGiftHelper>.InStance().mOnlineGifts.Count == 3, "the online gifts");
            OpenPage(game, "OnlineGift");
            game.Until(() => game.Text(page + "m_Label_Time") != "", "the countdown");
            Assert.Matches("^00:00:0[0-5]$", game.Text(page + "m_Label_Time"));
            Assert.Throws<ArgumentException>(() => game.Click(page + "m_Button_GetPrize"));
            game.Until(() => game.Text(page + "m_Label_Time") == "领取", "the gift's time");
            Assert.True(Shown(page + "m_GetSign"));
            game.Click(page + "m_Button_GetPrize");
            // The wait for 110 gems on the server comes first so that the claim's answer is in
            // before the next gift's countdown, the client's gems and the session count of 2 are
            // checked.
            game.Until(() => (int)game.Server.State["gem"] == 110, "the gift");
            game.Until(() => game.Text(page + "m_Label_Time").StartsWith("00:04:"), "the next gift's countdown");
            Assert.Equal(110, Singleton<PlayerHelper>.InStance().GetGem());
            Assert.Equal(2, (int)game.Server.State["onlinegift"]["session"]);
        }
    }

    [Fact]
    public void InvestmentStakesGemsAndOpensThePayTipWhenShort()
    {
        // With 120 gems, the first stake is 50 and returns 67 to 70, so the server ends with 120 -
        // 50 + 67 = 137 up to 120 - 50 + 70 = 140 gems, and the next stake doubles to 100.
        using (Game game = WithEvents(s => s["gem"] = 120))
        {
            string page = Hub + "m_WindowList[1]/";
            OpenPage(game, "Invest");
            game.Until(() => game.Text(page + "NeedGenLab") == "50", "the stake");
            Assert.Equal("可召唤出67~70钻石", game.Text(page + "GetGenLab"));
            game.Click(page + "PlayBtn");
            game.Until(() => game.Text(page + "NeedGenLab") == "100", "the next stake");
            int gem = (int)game.Server.State["gem"];
            Assert.InRange(gem, 137, 140);
            Assert.Equal(gem, Singleton<PlayerHelper>.InStance().GetGem());
            Assert.Equal(1, (int)game.Server.State["invest"]["time"]);
            game.Until(() => game.Text("Panel-ItemGetWindow/m_Item/m_Label_Name").Contains("钻石"), "the gems won");

            // With 90 gems on both the server and PlayerHelper, the 100-gem stake can't be paid:
            // the pay tip opens and the 8206 count stays at the single one from the first play.
            game.Server.State["gem"] = 90;
            Singleton<PlayerHelper>.InStance().SetGem(90);
            game.Click(page + "PlayBtn");
            game.Until(() => Shown("Panel-PayTipWindow"), "the pay tip");
            Assert.Equal("钻石不足，是否前往充值？", game.Text("Panel-PayTipWindow/m_Label_Text"));
            Assert.Equal(1, Sent(8206));
        }
    }

    [Fact]
    public void ActivityButtonsCountDownInDaysThenInHours()
    {
        // Activity 12 ends in 2 × 86400 + 3600 = 176400 seconds, two days and an hour, shown on
        // the Invest button as 剩余2天; activity 11 ends in 3725 seconds, 1 h 2 min 5 s, shown on the
        // LevelPrize button as a clock, so the pattern takes 01:01 or 01:02 as time passes before
        // the read.
        using (Game game = WithEvents(s => { End(s, 12, 2 * 86400 + 3600); End(s, 11, 3725); }))
        {
            game.Until(() => game.Text(Map + "Activities/m_Button_Invest/m_Label_Time") != "", "the invest countdown");
            Assert.Equal("剩余2天", game.Text(Map + "Activities/m_Button_Invest/m_Label_Time"));
            Assert.Matches("^01:0[12]:[0-5][0-9]$", game.Text(Map + "Activities/m_Button_LevelPrize/m_Label_Time"));
        }
    }

    [Fact]
    public void FeastSuitIsExchangedForMaterialOnce()
    {
        using (Game game = WithEvents())
        {
            const string W = "Panel-FeastSuitWindow/";
            game.Click(Map + "mButtonFeastSuit");
            // The feast suit window opens from its own map button; the wait needs both the second
            // row (Grid/1) and the title 星座盛宴, so rows and title are filled before the checks, and
            // the list ends before Grid/2.
            game.Until(() => Program.Find(W + "Scroll/Grid/1") != null && game.Text(W + "mLabelTitle") == "星座盛宴", "the exchange");
            Assert.Contains("当前拥有“宴会徽章”[-][3CACA2]40[-]", game.Text(W + "mLabelMaterial"));
            Assert.StartsWith("距活动结束还有", game.Text(W + "mLabelCountDown"));
            Assert.Equal("星空礼服", game.Text(W + "Scroll/Grid/Element/mLabelName"));
            Assert.False(Shown(W + "Scroll/Grid/2"));

            // The badge material starts at 40; exchanging the first row costs 20, leaving 20 on
            // the server and in the label, and raises item 4002 in the depot to 2.
            game.Click(W + "Scroll/Grid/Element/mButtonExchange");
            game.Until(() => game.Text(W + "Scroll/Grid/Element/mLabelExchange") == "已兑换", "the exchanged row");
            Assert.Contains("[3CACA2]20[-]", game.Text(W + "mLabelMaterial"));
            Assert.Equal(20, (int)game.Server.State["material"][0]["num"]);
            Assert.Equal(2, Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(4002).nNum);
            Assert.Throws<ArgumentException>(() => game.Click(W + "Scroll/Grid/Element/mButtonExchange"));

            // 50 of the material are needed and 20 are left
            game.Click(W + "Scroll/Grid/1/mButtonExchange");
            game.Until(() => Shown("Panel-ConfirmWindow"), "the refusal");
            Assert.Equal("材料不足", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            Assert.Equal("兑换", game.Text(W + "Scroll/Grid/1/mLabelExchange"));
        }
    }

    [Fact]
    public void FirstChargePaysUnpaidBelowTheSumAndClaimsAboveIt()
    {
        // payrmbnew is seeded at 100; tier 1's button reads 领取, yet its click ends in 支付未完成 with
        // nothing written to wealflag.
        using (Game game = WithEvents(s => s["payrmbnew"] = 100))
        {
            const string W = "Panel-FirstChargeWindow/";
            game.Click(Map + "Activities/m_Button_FirstCharge");
            game.Until(() => Shown("Panel-FirstChargeWindow") && game.Text(W + "m_Label_Get_1") == "领取", "the first top-up gift");
            Assert.Equal("天使翅膀", game.Text(W + "m_Label_Name_1_0"));

            game.Click(W + "m_Button_Get_1");
            game.Until(() => Shown("Panel-ConfirmWindow"), "the payment's answer");
            Assert.Equal("支付未完成", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            Assert.Empty(game.Server.State["wealflag"]);

            // Claiming tier 0 writes 5000 to wealflag and brings gems to 150 on both sides; a
            // second click on the claimed tier is expected to throw.
            game.Click(W + "m_Button_Get_0");
            game.Until(() => game.Text(W + "m_Label_Get_0") == "已领取", "the claimed tier");
            Assert.Equal(new[] { 5000 }, game.Server.State["wealflag"].ToObject<int[]>());
            Assert.Equal(150, (int)game.Server.State["gem"]);
            Assert.Equal(150, Singleton<PlayerHelper>.InStance().GetGem());
            Assert.Throws<ArgumentException>(() => game.Click(W + "m_Button_Get_0"));
        }
    }
}
