/*
 * Plays shop flows on the world map. The GameServer's JSON state is seeded for each test and read
 * back after each action to check the lasting result. WithDepot waits until attire data has
 * loaded, ToShop opens my shop, and Wait lets game time pass so a window's reply lands before the
 * next click. Each test walks its flow in order, because every click depends on the window the
 * previous step left open.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Clothes info and buying, my shop's sale slots, the daily clearance-sale mission and the map's chests.
/// </summary>
public class ShopTests
{
    const string Shop = "Panel-AinShop/";

    /// <summary>A named player on the world map, once the depot is loaded.</summary>
    static Game WithDepot(Action<JObject> seed = null)
    {
        Game game = OnMap(seed);
        // A lookup of cloth 2001 returns an object only once the depot is loaded, and the flows
        // below need that data.
        game.Until(() => Singleton<AttrireDepotHelper>.InStance().FindAttireInstByID(2001) != null, "the depot");
        return game;
    }

    static void ToShop(Game game)
    {
        game.Click("Panel-WorldMapWindow/Btn_AinShop");
        game.Until(() => Shown("Panel-AinShop"), "my shop");
    }

    /// <summary>Lets a moment of game time pass, as a player waits for a window's reply.</summary>
    static void Wait(Game game, float seconds)
    {
        // The end is measured on Time.time, which Until advances by stepping frames.
        float end = Time.time + seconds;
        game.Until(() => Time.time >= end, "a moment");
    }

    [Fact]
    public void AnOutfitPutOnSaleAt150GemsShowsInItsSlotAndComesBackWhenTakenOff()
    {
        using (Game game = WithDepot())
        {
            ToShop(game);
            game.Click(Shop + "m_Button_Check");
            game.Until(() => Shown("Panel-CheckWindow"), "the sale slots");
            // Half a second lets the slot list's reply arrive before a slot is clicked.
            Wait(game, 0.5f);
            game.Click("Panel-CheckWindow/m_ElementList[0]");
            game.Until(() => Shown("Panel-ClothingList/m_ElementList[0]"), "the outfit list");
            // Opening the outfit list hides both the slot window and the shop.
            Assert.False(Shown("Panel-CheckWindow") || Shown("Panel-AinShop"));
            // held clothes by part: 2001 白色衬衫 first (none of 1001 is held)
            Assert.Equal("白色衬衫", game.Text("Panel-ClothingList/m_ElementList[0]/m_Label_Name"));
            // Only the first level mark shows for this shirt.
            Assert.True(Shown("Panel-ClothingList/m_ElementList[0]/m_Lv_List[0]") && !Shown("Panel-ClothingList/m_ElementList[0]/m_Lv_List[1]"));
            game.Click("Panel-ClothingList/m_ElementList[0]");
            game.Until(() => Shown("Panel-CheckConfirm"), "the sale confirm");
            // The price starts at 100, and Add makes it 101. Two Subs then give 100, not 99, so
            // Sub stops at 100.
            Assert.Equal("100", game.Text("Panel-CheckConfirm/m_Label_Price"));
            game.Click("Panel-CheckConfirm/m_Button_Add");
            Assert.Equal("101", game.Text("Panel-CheckConfirm/m_Label_Price"));
            game.Click("Panel-CheckConfirm/m_Button_Sub");
            game.Click("Panel-CheckConfirm/m_Button_Sub");
            Assert.Equal("100", game.Text("Panel-CheckConfirm/m_Label_Price"));
            // typed digit by digit: a part of the price stays, a letter is refused
            game.Type("Panel-CheckConfirm/m_Label_Price", "1");
            // A condition that already holds makes Until run one frame and then one more, which is
            // enough for the typed text to settle.
            game.Until(() => true, "a frame");
            Assert.Equal("1", game.Text("Panel-CheckConfirm/m_Label_Price"));
            game.Type("Panel-CheckConfirm/m_Label_Price", "1x");
            game.Until(() => true, "a frame");
            Assert.Equal("1", game.Text("Panel-CheckConfirm/m_Label_Price"));
            // The whole price is typed and confirmed; the slot then shows 150钻石 and the server
            // records cloth 2001 at 150 in slot 0.
            game.Type("Panel-CheckConfirm/m_Label_Price", "150");
            game.Until(() => true, "a frame");
            game.Click("Panel-CheckConfirm/m_Button_Confirm");
            game.Until(() => Shown("Panel-CheckWindow") && game.Text("Panel-CheckWindow/m_ElementList[0]/m_Price_Obj") == "150钻石", "the slot on sale");
            Assert.True(Shown("Panel-AinShop") && Shown("AinShop-Scene"));
            Assert.False(Shown("Panel-ClothingList") || Shown("Panel-CheckConfirm"));
            Assert.Equal(2001, (int)game.Server.State["onlinesale"]["slots"][0]);
            Assert.Equal(150, (int)game.Server.State["onlinesale"]["price"][0]);
            // The one shirt held has moved into the slot, so the server holds none of 2001.
            Assert.Equal(0, game.Held(2001));

            // the same slot again: the server refuses a full slot
            game.Click("Panel-CheckWindow/m_ElementList[0]");
            game.Until(() => Shown("Panel-ClothingList"), "the outfit list");
            game.Click("Panel-ClothingList/m_ElementList[0]");
            game.Until(() => Shown("Panel-CheckConfirm"), "the sale confirm");
            game.Click("Panel-CheckConfirm/m_Button_Confirm");
            game.Until(() => Shown("Panel-ConfirmWindow"), "the refusal");
            Assert.Equal("寄售位不可用", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            // With 2001 on sale the list's first entry is another cloth. The refusal still leaves
            // one 3001 held.
            Assert.Equal(1, game.Held(3001));

            // taken off: back in the depot, shown as got
            game.Click("Panel-ConfirmWindow/m_Button_OK");
            game.Click(Shop + "m_Button_Check");
            game.Until(() => game.Text("Panel-CheckWindow/m_ElementList[0]/m_Price_Obj") == "150钻石", "the slots");
            Wait(game, 0.5f);
            // Taking the outfit off empties slot 0 on the server and puts the shirt back in the
            // player's holdings.
            game.Click("Panel-CheckWindow/m_ElementList[0]/m_Button_Delete");
            game.Until(() => Shown("Panel-ItemGetWindow"), "the item got");
            Assert.Equal("白色衬衫 x1", game.Text("Panel-ItemGetWindow/m_Item/m_Label_Name"));
            Assert.Equal("0钻石", game.Text("Panel-CheckWindow/m_ElementList[0]/m_Price_Obj"));
            Assert.Equal(0, (int)game.Server.State["onlinesale"]["slots"][0]);
            Assert.Equal(1, game.Held(2001));
        }
    }

    [Fact]
    public void BuyingTakesTheMoneyAndShortFundsOpenThePayTip()
    {
        // The funds are seeded so the 300-gold shirt fits into 1200, while the later 1000-gold and
        // 20-gem buys fall short.
        using (Game game = WithDepot(s => { s["money"] = 1200; s["gem"] = 10; }))
        {
            // the info popup of a known item
            GameObject info = Base.GetInit().GetWindow("Panel-AttireInfo");
            info.GetComponent<AttireInfoWindow>().Reset(4001);
            game.Until(() => true, "a frame");
            Assert.Equal("服装信息", game.Text("Panel-AttireInfo/m_Label_Title"));
            Assert.Equal("碎花连衣裙", game.Text("Panel-AttireInfo/m_NameLabel"));
            // The info text joins the description, the unlock condition and a note for a cloth
            // already held.
            Assert.Equal("春天的碎花裙。\n完成第0关后解锁\n（当前已拥有）", game.Text("Panel-AttireInfo/m_InfoLabel"));
            // Only the second level mark shows for this dress.
            Assert.True(Shown("Panel-AttireInfo/m_Lv_List[1]"));
            Assert.False(Shown("Panel-AttireInfo/m_Lv_List[0]") || Shown("Panel-AttireInfo/m_Lv_List[2]"));

            // 白色衬衫 for 300 gold out of 1200
            GameObject buy = Base.GetInit().GetWindow("Panel-AttireInfo_Buy");
            buy.GetComponent<AttireInfo_Buy>().Open(2001);
            game.Until(() => true, "a frame");
            Assert.Equal("300", game.Text("Panel-AttireInfo_Buy/mLabelPrice"));
            Assert.True(Shown("Panel-AttireInfo_Buy/mGold") && !Shown("Panel-AttireInfo_Buy/mGem"));
            game.Click("Panel-AttireInfo_Buy/mButtonBuy");
            game.Until(() => Shown("Panel-ItemGetWindow"), "the item got");
            Assert.Equal("白色衬衫 x1", game.Text("Panel-ItemGetWindow/m_Item/m_Label_Name"));
            Assert.EndsWith("（当前已拥有）", game.Text("Panel-AttireInfo_Buy/m_InfoLabel"));
            // 1200 minus 300 leaves 900 on the server, and the shirts held go from 1 to 2.
            Assert.Equal(900, (int)game.Server.State["money"]);
            Assert.Equal(2, game.Held(2001));
            game.Click("Panel-ItemGetWindow/m_Button_OK");

            // 碎花连衣裙 for 1000 gold with 900 left: the gold tip, nothing asked
            buy.GetComponent<AttireInfo_Buy>().Open(4001);
            game.Click("Panel-AttireInfo_Buy/mButtonBuy");
            // The pay tip is checked without running a frame, so the shortfall is found on the
            // client before any request goes out.
            Assert.True(Shown("Panel-PayTipWindow"));
            Assert.Equal("金币不足，是否前往商城？", game.Text("Panel-PayTipWindow/m_Label_Text"));
            // Sent counts op 6602 in the request log. It stays 1 through both shortfalls, so
            // neither sends that request.
            Assert.Equal(1, Sent(6602));

            // 粉色小外套 for 20 gems with 10 held: the gem tip
            buy.GetComponent<AttireInfo_Buy>().Open(1002);
            game.Click("Panel-AttireInfo_Buy/mButtonBuy");
            Assert.Equal("钻石不足，是否前往充值？", game.Text("Panel-PayTipWindow/m_Label_Text"));
            Assert.Equal(1, Sent(6602));
            game.Click("Panel-PayTipWindow/m_Button_Cancel");
            Assert.False(Shown("Panel-PayTipWindow"));

            // 水晶高跟鞋 is not for sale: where it comes from, and no buying
            buy.GetComponent<AttireInfo_Buy>().Open(7002);
            // A cloth not for sale shows an empty price and a non-empty origin. Its buy button
            // can't be found, so Click throws ArgumentException from Program.Find.
            Assert.Equal("", game.Text("Panel-AttireInfo_Buy/mLabelPrice"));
            Assert.NotEqual("", game.Text("Panel-AttireInfo_Buy/mLabelOrigin"));
            Assert.Throws<ArgumentException>(() => game.Click("Panel-AttireInfo_Buy/mButtonBuy"));
        }
    }

    [Fact]
    public void AChestClaimsItsPrizesOnceAndALockedOneTellsItsCondition()
    {
        // Three missions are seeded with scores 95, 91 and 80. With these, box 0 can be claimed
        // and box 1 stays locked.
        using (Game game = WithDepot(s => s["missions"] = JArray.Parse("[{id:1,score:95,avt:''},{id:2,score:91,avt:''},{id:3,score:80,avt:''}]")))
        {
            const string Box = "Panel-BoxPreviewWindow/";
            game.Until(() => game.Text("Panel-MissionMapWindow/m_BoxList[0]") == "可领取", "the map's chests");
            Assert.Equal("未解锁", game.Text("Panel-MissionMapWindow/m_BoxList[1]"));

            game.Click("Panel-MissionMapWindow/m_BoxList[0]");
            Assert.Equal("领取奖励", game.Text(Box + "m_Button_GetPrize/m_Label_GetPrize"));
            Assert.True(Shown(Box + "m_ElementList_2[1]") && !Shown(Box + "m_ElementList_3[0]"));
            Assert.Equal("金币 x1000", game.Text(Box + "m_ElementList_2[0]/m_Label_Name"));
            Assert.Equal("钻石 x20", game.Text(Box + "m_ElementList_2[1]/m_Label_Name"));
            game.Click(Box + "m_Button_GetPrize");
            // The claim closes the preview and marks box 0 as claimed. The prizes then come one
            // item-got window at a time, gold first and gems after OK.
            game.Until(() => !Shown("Panel-BoxPreviewWindow") && game.Text("Panel-MissionMapWindow/m_BoxList[0]") == "已领取", "the chest claimed");
            Assert.Equal("金币 x1000", game.Text("Panel-ItemGetWindow/m_Item/m_Label_Name"));
            game.Click("Panel-ItemGetWindow/m_Button_OK");
            Assert.Equal("钻石 x20", game.Text("Panel-ItemGetWindow/m_Item/m_Label_Name"));
            // After the claim, the client's money agrees with the server's.
            Assert.Equal(6000, Singleton<PlayerHelper>.InStance().GetMoney());
            Assert.Equal(6000, (int)game.Server.State["money"]);
            Assert.Equal(120, (int)game.Server.State["gem"]);

            // claimed: the button takes no more clicks
            game.Click("Panel-MissionMapWindow/m_BoxList[0]");
            Assert.Equal("已领取", game.Text(Box + "m_Button_GetPrize/m_Label_GetPrize"));
            Assert.Throws<ArgumentException>(() => game.Click(Box + "m_Button_GetPrize"));

            // the rating chest wants 3 S of the map's stages and 2 are held
            game.Click("Panel-MissionMapWindow/m_BoxList[1]");
            Assert.Equal("未解锁", game.Text(Box + "m_Button_GetPrize/m_Label_GetPrize"));
            // The info text holds both the needed count and the held count, each in its own color
            // tag.
            Assert.Contains("[FF872F]3[-]", game.Text(Box + "m_Label_Info"));
            Assert.Contains("[55C355]2[-]", game.Text(Box + "m_Label_Info"));
            Assert.Equal("珍珠项链 x1", game.Text(Box + "m_ElementList_1[0]/m_Label_Name"));
            Assert.Throws<ArgumentException>(() => game.Click(Box + "m_Button_GetPrize"));
            // The locked chest's got flag on the server stays 0.
            Assert.Equal(0, (int)game.Server.State["chests"][1]["got"]);
        }
    }

    [Fact]
    public void TheClearanceSaleMissionShowsProgressPrizeAndClaimState()
    {
        // The seed's day uses today's date in this format, so the seeded mission counts as
        // today's.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        // Row 0 needs 2 of 1001 and has sold 2. Row 1 names 99999. Row 2 needs 3 of 2001 and has
        // sold 5, shown as "3/3", so the sold count shown is capped at the need.
        using (Game game = WithDepot(s => s["dailysale"] = JObject.Parse("{day:'" + today + "',items:[1001,99999,2001],need:[2,1,3],sold:[2,0,5],gem:50,got:0}")))
        {
            const string Sale = "Panel-SaleTargetWindow/";
            ToShop(game);
            game.Click(Shop + "m_Button_SaleTarget");
            game.Until(() => game.Text(Sale + "m_Prize_Label") != "", "the mission");
            Assert.Equal("每日清仓目标", game.Text(Sale + "m_Title_Label"));
            Assert.Equal("完成目标可获得50钻石", game.Text(Sale + "m_Prize_Label"));
            Assert.Equal("米色风衣", game.Text(Sale + "m_NameList[0]"));
            Assert.Equal("2/2", game.Text(Sale + "m_NumList[0]"));
            // an item the table lacks leaves its row blank and the rows after it are still filled
            Assert.Equal("", game.Text(Sale + "m_NameList[1]"));
            Assert.Equal("白色衬衫", game.Text(Sale + "m_NameList[2]"));
            Assert.Equal("3/3", game.Text(Sale + "m_NumList[2]"));
            // With row 1 at 0 of 1 the mission stays unfinished, and the prize button can't be
            // found.
            Assert.Equal("未完成", game.Text(Sale + "m_Text_Label"));
            Assert.Throws<ArgumentException>(() => game.Click(Sale + "m_PrizeButton"));

            // Replacing the missing item with 3001 and its sold count with 1 meets every row.
            // Reopening the window reads the new state from the server.
            game.Server.State["dailysale"]["items"] = new JArray(1001, 3001, 2001);
            game.Server.State["dailysale"]["sold"] = new JArray(2, 1, 3);
            game.Click(Shop + "m_Button_SaleTarget");
            game.Until(() => game.Text(Sale + "m_Text_Label") == "领取奖励", "a finished mission");
            Assert.True(Program.Find(Sale + "m_PrizeButton").GetComponent<BoxCollider>().enabled);

            // Setting got to 1 marks the prize as claimed, after which the button can't be
            // clicked.
            game.Server.State["dailysale"]["got"] = 1;
            game.Click(Shop + "m_Button_SaleTarget");
            game.Until(() => game.Text(Sale + "m_Text_Label") == "已领取", "a claimed mission");
            Assert.Throws<ArgumentException>(() => game.Click(Sale + "m_PrizeButton"));
        }
    }
}
