/*
 * Drives the store screens that open from the world map and checks each purchase or claim twice:
 * once against the client's own player data and once against the fake server's state, so that a
 * change shown on screen only counts if the server recorded it too. Each test starts from OnMap
 * with a setup callback that edits the server state before entry. Open clicks the map button and
 * then waits for the window, and the Gem, Money and Item helpers read the results. Most steps
 * click, then wait for a condition, because the client's answers only arrive after the server has
 * replied.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// The lucky draw, VIP, gem shop, free power, group buy and gift codes, opened from the world map.
/// </summary>
public class StoreTests
{
    /// <summary>
    /// Map is joined with a child name by "/" to form the scene path of a map button.
    /// </summary>
    const string Map = "Panel-WorldMapWindow";
    const string Lucky = "Panel-LuckyRollWindow";

    /// <summary>
    /// Clicking alone does not mean the window is shown yet, so this waits until it is before any
    /// of its labels are read.
    /// </summary>
    static void Open(Game game, string button, string window)
    {
        game.Click(Map + "/" + button);
        game.Until(() => Shown(window), window);
    }

    /// <summary>
    /// Gem and Money read the client's PlayerHelper values, while game.Server.State holds the
    /// server's copy, and the tests compare both.
    /// </summary>
    static int Gem() { return Singleton<PlayerHelper>.InStance().GetGem(); }
    static int Money() { return Singleton<PlayerHelper>.InStance().GetMoney(); }
    /// <summary>
    /// Reads the name label of the item-get popup that shows the last prize received.
    /// </summary>
    static string Item() { return Program.Find("Panel-ItemGetWindow/m_Item/m_Label_Name").GetComponent<UILabel>().text; }

    [Fact]
    public void LuckyDrawTakesTheFreeDrawThenGemsAndTenDrawsGiveTenPrizes()
    {
        // The draw pool holds one prize whose param packs 7002 into the high 16 bits and 1 into
        // the low bits: (7002 << 16) | 1 = 458883073. The checks below confirm this unpacks as
        // attire 7002 with a count of 1.
        using (Game game = OnMap(s => { s["gem"] = 300; s["lucky"]["pool"] = new JArray(new JObject { ["type"] = 8, ["param"] = (7002 << 16) | 1 }); }))
        {
            Open(game, "Btn_LuckyRoll", Lucky);
            // The roll button only becomes active once the draw data has arrived, so none of the
            // labels are read before then.
            game.Until(() => Program.Find(Lucky + "/m_Button_Roll_1").activeSelf, "the draw data");
            Assert.Equal("幸运抽抽乐，好运等着你！", game.Text(Lucky + "/m_Label_ServerText"));
            Assert.Equal("免费次数：1", game.Text(Lucky + "/m_Label_FreeNum"));
            Assert.True(Program.Find(Lucky + "/m_Label_Free").activeSelf);
            Assert.False(Program.Find(Lucky + "/m_Label_Price_Now_1").activeSelf);

            // The first draw uses the free count, so the gem total has to stay at 300 and the
            // single price label appears only after this draw.
            game.Click(Lucky + "/m_Button_Roll_1");
            game.Until(() => game.Text(Lucky + "/m_Label_FreeNum") == "免费次数：0", "the free draw");
            Assert.Equal(300, (int)game.Server.State["gem"]);
            Assert.Contains("水晶高跟鞋", Item());
            Assert.Equal(1, Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(7002).nNum);
            // After the free draw, a single draw is listed at 10 gems with an original price of
            // 20.
            Assert.Equal("10", game.Text(Lucky + "/m_Label_Price_Now_1"));
            Assert.Equal("原价:20", game.Text(Lucky + "/m_Label_Price_Origin_1"));

            // The gem totals trace the prices: 300 − 10 = 290 after one paid draw, then 290 − 180
            // = 110 after ten draws.
            game.Click(Lucky + "/m_Button_Roll_1");
            game.Until(() => Gem() == 290, "the gems to drop by the price");
            game.Click(Lucky + "/m_Button_Roll_10");
            game.Until(() => Gem() == 110, "the ten draws");
            Assert.Equal(110, (int)game.Server.State["gem"]);
            // The count of attire 7002 is 1 from the free draw + 1 from the paid draw + 10 from
            // the ten draws = 12, on both the server and the client.
            Assert.Equal(12, game.Held(7002));
            Assert.Equal(12, Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(7002).nNum);

            // With 110 gems, the 180-gem ten-draw cannot be paid, so the recharge prompt opens.
            // This is checked right after the click, with no wait.
            game.Click(Lucky + "/m_Button_Roll_10");
            Assert.Equal("钻石不足，是否前往充值？", game.Text("Panel-PayTipWindow/m_Label_Text"));
            Assert.Equal(1, Sent(8103));
        }
    }

    [Fact]
    public void LuckyDrawDiscountCountsDownAndALapsedDiscountIsAskedAgain()
    {
        // end10 lies three seconds ahead, so the ten-draw discount runs out partway through the
        // test, while the single-draw discount lasts two hours.
        DateTime end10 = DateTime.Now.AddSeconds(3);
        using (Game game = OnMap(s =>
        {
            s["maxpoint"] = 99;
            s["lucky"]["agioend1"] = DateTime.Now.AddHours(2).AddMinutes(5);
            // With agio10 at 80, the ten-draw price is 180 × 80 / 100 = 144, and the original
            // price label is shown beside it.
            s["lucky"]["agio10"] = 80;
            s["lucky"]["agioend10"] = end10;
        }))
        {
            Open(game, "Btn_LuckyRoll", Lucky);
            game.Until(() => game.Text(Lucky + "/m_Label_AgioTime_10") != "", "the countdown");
            Assert.Equal("[815142]打折剩余时间：[-][6C0808]2[-][815142]小时[-]", game.Text(Lucky + "/m_Label_AgioTime_1"));
            Assert.Equal("[815142]打折剩余时间：[-][6C0808]0[-][815142]分钟[-]", game.Text(Lucky + "/m_Label_AgioTime_10"));
            Assert.Equal("144", game.Text(Lucky + "/m_Label_Price_Now_10"));
            Assert.True(Program.Find(Lucky + "/m_Label_Price_Origin_10").activeSelf);

            // The prize bubbles drift in, and a long press on one shows the prize's info
            game.Until(() => Program.Find(Lucky + "/m_Emitter_0/Bubble(Clone)") != null, "the bubbles");
            Assert.Equal("粉色小外套", game.Text(Lucky + "/m_Emitter_0/Bubble(Clone)/m_Label_Name"));
            Program.Send(Program.Find(Lucky + "/m_Emitter_0/Bubble(Clone)/Event"), "OnPress", true);
            game.Until(() => Program.Find("Panel-AttireInfo").activeSelf, "the prize's info");

            // The test waits half a second past the discount end, then closes and reopens the
            // window so the draw data is fetched again.
            game.Until(() => DateTime.Now > end10.AddSeconds(0.5), "the discount to lapse");
            game.Click(Lucky + "/Btn_Close");
            game.Until(() => Shown(Map), "the world map");
            Open(game, "Btn_LuckyRoll", Lucky);
            // Once the discount has lapsed, the price is back to 180, the original price label is
            // hidden and the ten-draw countdown is cleared, while the single-draw countdown still
            // runs.
            game.Until(() => game.Text(Lucky + "/m_Label_Price_Now_10") == "180", "the full price");
            Assert.False(Program.Find(Lucky + "/m_Label_Price_Origin_10").activeSelf);
            game.Until(() => game.Text(Lucky + "/m_Label_AgioTime_10") == "", "the countdown to go");
            Assert.Contains("小时", game.Text(Lucky + "/m_Label_AgioTime_1"));
        }
    }

    [Fact]
    public void VipScreenShowsTheTiersAndTheDailyPrizeIsTakenOnce()
    {
        const string W = "Panel-VipEntryWindow";
        // payrmb 2000 shows as 20 of the 50 needed for VIP2, with 50 − 20 = 30 still to pay.
        using (Game game = OnMap(s => { s["viplev"] = 1; s["payrmb"] = 2000; }))
        {
            game.Until(() => Program.Find(Map + "/Btn_Vip/m_Sign_Obj").activeSelf, "the VIP badge");
            Open(game, "Btn_Vip", W);
            Assert.Equal("再充值30元，您即可升级为VIP2", game.Text(W + "/m_Label_Info"));
            Assert.Equal("20/50", game.Text(W + "/m_Label_Progress"));
            Assert.StartsWith("[60321E]VIP1：累计充值10元即可享受以下特权[-]\n", game.Text(W + "/m_Label_Content"));
            // Picking the second tier button switches the content text to the VIP2 privileges.
            game.Click(W + "/m_ButtonList[1]");
            Assert.StartsWith("[60321E]VIP2：累计充值50元", game.Text(W + "/m_Label_Content"));
            Assert.Contains("[FB5B1D]每日幻之屋免费次数+1次[-]", game.Text(W + "/m_Label_Content"));

            // The daily prize is listed as 500 gold. Money goes 5000 → 5500, and gems reach 105
            // after it is taken.
            Assert.Equal("500", game.Text(W + "/m_Label_Gold"));
            game.Click(W + "/m_Button_GetPrize");
            game.Until(() => Money() == 5500, "the daily prize");
            Assert.Equal(105, Gem());
            Assert.Equal(5500, (int)game.Server.State["money"]);
            // After claiming, the prize button's collider is disabled, so the prize can be taken
            // only once.
            Assert.False(Program.Find(W + "/m_Button_GetPrize").GetComponent<BoxCollider>().enabled);
        }
    }

    [Fact]
    public void GemShopPaymentEndsUnpaidAndAVipPackIsBoughtOnce()
    {
        const string W = "Panel-MallWindow/PayGemWindow";
        using (Game game = OnMap(s => { s["viplev"] = 1; }))
        {
            Open(game, "Btn_Pay", W);
            game.Until(() => game.Text(W + "/m_ElementList[0]/m_Label_Name") == "100钻石", "the gem goods");
            // The fourth slot is inactive, so fewer than four gem goods are listed.
            Assert.False(Program.Find(W + "/m_ElementList[3]").activeSelf);
            Assert.Equal("25元月卡", game.Text(W + "/m_MonthCard_25/m_Label_Name"));
            // Buying gems goes through payment, which ends unfinished here, so the gem total stays
            // at 100 on both sides.
            game.Click(W + "/m_ElementList[0]");
            game.Until(() => Program.Find("Panel-ConfirmWindow").activeSelf, "the payment's answer");
            Assert.Equal("支付未完成", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            Assert.Equal(100, Gem());
            Assert.Equal(100, (int)game.Server.State["gem"]);

            Assert.Equal("30", game.Text(W + "/m_Label_PresentPrice"));
            // The VIP pack costs 30, so gems fall from 100 to 70, and the server records pack 101
            // in vipbuy.
            game.Click(W + "/m_Button_Buy");
            game.Until(() => Gem() == 70, "the VIP pack");
            Assert.Equal(new JArray(101), game.Server.State["vipbuy"]);
            Assert.Equal(2, game.Held(4002));
            // The next pack is listed at 120 and needs a higher VIP level, so buying it is refused
            // and the server's gems stay at 70.
            Assert.Equal("120", game.Text(W + "/m_Label_PresentPrice"));
            game.Click(W + "/m_Button_Buy");
            Assert.Equal("VIP级别不够，不能购买", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            Assert.Equal(70, (int)game.Server.State["gem"]);
        }
    }

    [Fact]
    public void FreePowerIsClaimedOnceWhileTheEventRuns()
    {
        const string W = Map + "/GetPower";
        using (Game game = OnMap())
        {
            // The claim button only appears once the event state has loaded.
            game.Until(() => Program.Find(W + "/m_Button_Get").activeSelf, "the claim button");
            game.Click(W + "/m_Button_Get");
            // Power reaches 60 on both sides and the prize popup shows 30. Afterwards the claim
            // button is hidden, so the claim works only once.
            game.Until(() => Singleton<PlayerHelper>.InStance().GetPower() == 60, "the power");
            Assert.Equal(60, (int)game.Server.State["power"]);
            Assert.Contains("30", Item());
            Assert.False(Program.Find(W + "/m_Button_Get").activeSelf);
        }
    }

    [Fact]
    public void GroupBuyShowsTheGoodsAndALimitedOneIsBoughtOnce()
    {
        const string W = "Panel-WholeSaleWindow";
        using (Game game = OnMap())
        {
            // The test waits for the group-buy activity to load before opening the window, so the
            // goods and the countdown are present.
            game.Until(() => Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_BeautyGroup) != null, "the activities");
            Open(game, "Btn_GroupBuy", W);
            game.Until(() => game.Text(W + "/m_ElementList[0]/m_Label_Name") == "星空礼服*1", "the goods");
            Assert.False(Program.Find(W + "/m_ElementList[3]").activeSelf);
            Assert.StartsWith("活动剩余：", game.Text(W + "/m_Label_CountDown"));
            // The third item is a special-offer buy with no old price shown.
            Assert.Equal("特惠购买", game.Text(W + "/m_ElementList[2]/m_Label_Buy"));
            Assert.False(Program.Find(W + "/m_ElementList[2]/m_Label_Price_Old").activeSelf);

            // Buying the first item costs 40 gems (100 → 60) and gives attire 4002. The item then
            // reads as bought and its buy collider is disabled.
            game.Click(W + "/m_ElementList[0]/m_Button_Buy");
            game.Until(() => game.Text(W + "/m_ElementList[0]/m_Label_Buy") == "已购买", "the purchase");
            Assert.False(Program.Find(W + "/m_ElementList[0]/m_Button_Buy").GetComponent<BoxCollider>().enabled);
            Assert.Equal(60, Gem());
            Assert.Equal(60, (int)game.Server.State["gem"]);
            Assert.Equal(2, game.Held(4002));
        }
    }

    [Fact]
    public void GiftCodeGivesItsPrizesOnceAndAWrongOrEmptyCodeIsTold()
    {
        const string W = "Panel-ExchangeCodeWindow";
        const string Notice = "Panel-ConfirmWindow/m_Label_Text";
        using (Game game = OnMap())
        {
            Open(game, "Btn_ExchangeCode", W);
            // An empty code is refused on the client with a notice, so there is nothing to wait
            // for.
            game.Click(W + "/Btn_GetPrize");
            Assert.Equal("请输入兑换码！", game.Text(Notice));

            // A wrong code goes to the server, so the test waits for the refusal.
            game.Type(W + "/m_Label_Entry", "NOPE");
            game.Click(W + "/Btn_GetPrize");
            game.Until(() => game.Text(Notice) == "兑换码无效", "the refusal");

            game.Type(W + "/m_Label_Entry", "HAPPY2026");
            game.Click(W + "/Btn_GetPrize");
            // A valid code pays out 1000 money and 50 gems (5000 → 6000, 100 → 150).
            game.Until(() => Money() == 6000, "the prizes");
            Assert.Equal(150, Gem());
            Assert.Equal(6000, (int)game.Server.State["money"]);
            Assert.Equal(150, (int)game.Server.State["gem"]);
            Assert.Contains("金币", Item());

            // Sending the same code again is refused as already used, and the server's money stays
            // at 6000.
            game.Click(W + "/Btn_GetPrize");
            game.Until(() => game.Text(Notice) == "兑换码已经使用过了", "the used code");
            Assert.Equal(6000, (int)game.Server.State["money"]);
        }
    }
}
