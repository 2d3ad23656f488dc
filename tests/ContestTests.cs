/*
 * Xunit tests for the match entry reached from the world map: the beauty contest lobby with
 * joining, judging votes and the daily and weekly rankings, the theme contest and its ranking, and
 * the outfit magic opened from the depot. Each test starts on the map through OnMap, drives the UI
 * with Click, waits with Until and reads labels with Text and Shown. Several steps change
 * game.Server.State partway through a test and then make an open window read it again, by sending
 * GetGirlData to Panel-Attire-Mark or by switching Panel-WeekTaxisWindow off and on, so the new
 * server data shows without reopening the window. Server counts such as votes, scores, gems and
 * money are read before and after a click and compared.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class ContestTests
{
    /// <summary>World map, match entry, then the beauty contest lobby with its theme.</summary>
    static void ToLobby(Game game)
    {
        game.Click("Panel-WorldMapWindow/mButtonMatch");
        game.Until(() => Shown("Panel-MatchEntryWindow"), "the match entry");
        game.Click("Panel-MatchEntryWindow/mButtonBeauty");
        // Waiting for the theme text rather than the panel means the lobby's data, not just the
        // panel, is in before a test goes on.
        game.Until(() => game.Text("Panel-Attire-Beauty/mLabelTheme") == "春日约会", "the theme");
    }

    [Fact]
    public void JoiningFromTheLobbyPutsTheOutfitIntoTodaysRanking()
    {
        using (Game game = OnMap())
        {
            ToLobby(game);
            // The countdown may be given in days, hours or minutes, so the pattern asks only for a
            // number followed by one of those units after the prefix.
            game.Until(() => System.Text.RegularExpressions.Regex.IsMatch(game.Text("Panel-Attire-Beauty/mLabelCountDown"), "本主题剩余时间：.*[0-9]+.*(天|小时|分钟)"), "the countdown");

            game.Click("Panel-Attire-Beauty/mButtonJoin");
            game.Until(() => Shown("Panel-ChangeClothing"), "the dress-up room");
            Assert.Equal("春日约会", game.Text("Panel-ChangeClothing/m_MissionName_Label"));
            // The girl is dressed in 4001 through SendMessage before m_Attire_0 and the cue's OK
            // submit her, so the server's avt string is expected to carry 4001 in its fifth slot,
            // after four zeros.
            Base.GetInit().m_Girl.SendMessage("SetAttireID", 4001);
            game.Click("Panel-ChangeClothing/m_Attire_0");
            game.Click("Panel-CueWindow/m_Button_OK");
            game.Until(() => Shown("Panel-MatchShare"), "the share screen");
            Assert.True((bool)game.Server.State["contest"]["joined"]);
            Assert.StartsWith("0,0,0,0,4001,", (string)game.Server.State["contest"]["avt"]);
            Assert.Equal("10宝石", game.Text("Panel-MatchShare/mLabelPrize"));
            game.Click("Panel-MatchShare/mButtonShare");
            // Sharing is checked through Engine.Log: one line must name ShowShareLocalPicture and
            // the studio's site and end with ShareManager).
            Assert.Contains(Engine.Log, l => l.Contains("ShowShareLocalPicture") && l.Contains("http://www.game-studio.example") && l.EndsWith("ShareManager)"));

            game.Click("Panel-MatchShare/mButtonConfirm");
            game.Until(() => Shown("Panel-Attire-Beauty") && !Shown("Panel-MatchShare"), "the lobby again");
            game.Click("Panel-Attire-Beauty/mButtonTodayTaxis");
            // The own rank No.4 is checked twice, in the ranking row and in mAinTaxis, while row
            // Row lists 小美 as No.1.
            game.Until(() => Shown("Panel-DayTaxisWindow/Scroll/Grid/Row") && Shown("Panel-DayTaxisWindow/mAinTaxis"), "today's ranking");
            Assert.Equal("No.1 小美", game.Text("Panel-DayTaxisWindow/Scroll/Grid/Row/mLabelName"));
            Assert.Equal("No.4 丽丽", game.Text("Panel-DayTaxisWindow/Scroll/Grid/2/mLabelName"));
            Assert.Equal("No.4", game.Text("Panel-DayTaxisWindow/mAinTaxis"));
            Assert.Equal("小美", game.Text("Panel-DayTaxisWindow/mLabelUserName"));
            Assert.Equal("碎花连衣裙", game.Text("Girl/DRESS"));
        }
    }

    [Fact]
    public void AJudgesVoteCountsAndUsesAFreeVote()
    {
        using (Game game = OnMap())
        {
            ToLobby(game);
            game.Click("Panel-Attire-Beauty/mButtonMark");
            // Each judge starts with 10 free votes, and the colour codes are part of the checked
            // text; the countdown reads Full while no vote is spent.
            game.Until(() => game.Text("Panel-Attire-Mark/mLabelVote") == "[FFFFFF]可投票次数：[-][87CB46]10/10[-]", "the votes left");
            game.Until(() => Shown("Panel-PK-BG-Other/DRESS") || Shown("Panel-PK-BG-Other/CLOTH"), "both entrants");
            string name = game.Text("Panel-PK-BG-Ain/m_Label_Name");
            // The Ain entrant is found by name in the server's others list, so that its score can
            // be compared after the vote; the two entrants shown must differ.
            JObject voted = game.Server.State["others"].OfType<JObject>().First(o => (string)o["name"] == name);
            Assert.NotEqual(name, game.Text("Panel-PK-BG-Other/m_Label_Name"));
            Assert.Equal("Full", game.Text("Panel-Attire-Mark/mLabelCountDown"));
            int score = (int)voted["score"];

            // Voting raises that entrant's server score by 1 and drops the free votes from 10 to
            // 9; the countdown then runs from just under three minutes (2:5x) and judge progress
            // counts 1 of 20.
            game.Click("Panel-Attire-Mark/mButtonVote_0");
            game.Until(() => Shown("Panel-ConfirmWindow"), "the vote's answer");
            Assert.Equal("投票成功！", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            Assert.Equal(score + 1, (int)voted["score"]);
            Assert.Equal(9, (int)game.Server.State["contest"]["free"]);
            game.Click("Panel-ConfirmWindow/m_Button_OK");
            game.Until(() => game.Text("Panel-Attire-Mark/mLabelVote").Contains("9/10"), "the votes left to drop");
            Assert.Matches("^2:5[0-9]$", game.Text("Panel-Attire-Mark/mLabelCountDown"));
            Assert.Contains("1/20", game.Text("Panel-Attire-Mark/mLabelProgress"));
            // The judge prize button rejects clicks before 20 votes.
            Assert.Throws<ArgumentException>(() => game.Click("Panel-Attire-Mark/mButtonGetPrize"));

            // the judge's prize after 20 votes: gold on both sides, the count starts again
            game.Server.State["contest"]["use"] = 20;
            Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("GetGirlData");
            game.Until(() => game.Text("Panel-Attire-Mark/mLabelProgress").Contains("20/20"), "the prize to be ready");
            game.Click("Panel-Attire-Mark/mButtonGetPrize");
            game.Until(() => PlayerHelper.InStance().GetMoney() == 7000, "the prize");
            Assert.Equal(7000, (int)game.Server.State["money"]);
            Assert.Equal(0, (int)game.Server.State["contest"]["use"]);

            // no votes left: refused before asking; nobody else entered: told so, and back to the lobby
            game.Server.State["contest"]["free"] = 0;
            game.Server.State["contest"]["refill"] = DateTime.Now.ToString("o");
            Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("GetGirlData");
            game.Until(() => game.Text("Panel-Attire-Mark/mLabelVote").Contains("0/10"), "no votes left");
            Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("Mark_1", (GameObject)null);
            Assert.Equal("投票次数已用完，请等待恢复", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            // Clearing every avt is what makes the other entrants count as not entered.
            foreach (JObject o in game.Server.State["others"]) o["avt"] = "";
            Base.GetInit().GetWindow("Panel-Attire-Mark").SendMessage("GetGirlData");
            game.Until(() => game.Text("Panel-ConfirmWindow/m_Label_Text") == "尚未有人参赛", "the empty contest");
            game.Click("Panel-ConfirmWindow/m_Button_OK");
            game.Until(() => Shown("Panel-Attire-Beauty") && !Shown("Panel-Attire-Mark"), "the lobby again");
        }
    }

    [Fact]
    public void LastWeeksRankingShowsTheWinnersOutfitAndTheOwnRank()
    {
        const string Week = "Panel-WeekTaxisWindow/";
        using (Game game = OnMap())
        {
            ToLobby(game);
            game.Click("Panel-Attire-Beauty/mButtonLastWeekTaxis");
            game.Until(() => Shown(Week + "mAinTaxis"), "last week's ranking");
            // Before lastweek is set the player has no rank (您暂未被评分); the list has one row, No.2,
            // and ends before index 1.
            Assert.Equal("您暂未被评分", game.Text(Week + "mAinTaxis"));
            Assert.Equal("甜美可爱小公主", game.Text(Week + "mLabelUserName"));
            Assert.Equal("No.2", game.Text(Week + "mUserBG/Scroll/Grid/0/mLabelIndex"));
            Assert.False(Shown(Week + "mUserBG/Scroll/Grid/1"));
            Assert.Equal("栗色卷发", game.Text("Girl/HAIRFRONT"));

            // Picking a row lists that player's worn items, indexes 0 to 8 and no 9th; picking an
            // item opens the buy info on it.
            game.Click(Week + "mUserBG/Scroll/Grid/Row/mBG");
            Assert.Equal("粉色小外套", game.Text(Week + "mAttireBG/Scroll/Grid/0/mLabelName"));
            game.Until(() => Shown(Week + "mAttireBG/Scroll/Grid/8"), "the worn items");
            Assert.False(Shown(Week + "mAttireBG/Scroll/Grid/9"));
            game.Click(Week + "mAttireBG/Scroll/Grid/0/mBG");
            Assert.True(Shown("Panel-AttireInfo_Buy"));
            Assert.Equal("粉色小外套", game.Text("Panel-AttireInfo_Buy/m_NameLabel"));

            // the player placed second
            game.Server.State["contest"]["lastweek"] = 15;
            // Switching the window off and on makes it read the changed lastweek, after which
            // mAinTaxis reads No.2.
            Base.GetInit().GetWindow("Panel-WeekTaxisWindow").SetActive(false);
            Base.GetInit().GetWindow("Panel-WeekTaxisWindow").SetActive(true);
            game.Until(() => game.Text(Week + "mAinTaxis") == "No.2", "the own rank");
            Assert.Equal("No.2", game.Text(Week + "mUserBG/Scroll/Grid/0/mLabelIndex"));

            // nobody entered today: told so, and back to the lobby
            foreach (JObject o in game.Server.State["others"]) o["avt"] = "";
            game.Click(Week + "mButtonClose");
            game.Until(() => Shown("Panel-Attire-Beauty"), "the lobby again");
            // The empty contest is reported from today's ranking button once every avt is cleared,
            // and OK returns to the lobby.
            game.Click("Panel-Attire-Beauty/mButtonTodayTaxis");
            game.Until(() => Shown("Panel-ConfirmWindow"), "the empty ranking");
            Assert.Equal("尚未有人参赛", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            game.Click("Panel-ConfirmWindow/m_Button_OK");
            game.Until(() => Shown("Panel-Attire-Beauty") && !Shown("Panel-DayTaxisWindow"), "the lobby again");
        }
    }

    [Fact]
    public void TheThemeContestGivesItsThemesOrSaysWhyNotAndRanksItsPlayers()
    {
        using (Game game = OnMap())
        {
            game.Click("Panel-WorldMapWindow/mButtonMatch");
            game.Until(() => Shown("Panel-MatchEntryWindow"), "the match entry");
            game.Click("Panel-MatchEntryWindow/mButtonTheme");
            Assert.True(Shown("Panel-Attire-Theme") && Shown("Panel-PrizeTip-Theme"));
            game.Click("Panel-Attire-Theme/Btn_Join");
            game.Until(() => Shown("Panel-StarCostWindow"), "the star cost window");
            // The first join opens the star cost window and leaves theme ids 101 and 102 cached on
            // Base's init object.
            Assert.Equal(new[] { 101, 102 }, Base.GetInit().m_Theme_ID_Cache);

            // times at 3 makes the join refuse with the daily limit message and maxpoint at 0 with
            // the stage 3 message; the wait descriptions call these result 12 and result 19.
            game.Server.State["competition"]["times"] = 3;
            game.Click("Panel-Attire-Theme/Btn_Join");
            game.Until(() => Shown("Panel-CueWindow"), "result 12");
            Assert.Equal("今日主题赛次数已用完", game.Text("Panel-CueWindow/m_Label_Text"));
            game.Server.State["maxpoint"] = 0;
            game.Click("Panel-Attire-Theme/Btn_Join");
            game.Until(() => game.Text("Panel-CueWindow/m_Label_Text") == "完成第3关后才能参加主题赛", "result 19");

            game.Click("Panel-Attire-Theme/Btn_Taxis");
            // rows is kept for the whole test; its children are the ranking rows, the first two
            // filled with 450 and 300 points and the third hidden.
            Transform rows = Program.Find("Panel-Theme-Taxis/m_PosObj").transform;
            game.Until(() => rows.GetChild(0).gameObject.activeSelf, "the theme ranking");
            Assert.Equal("甜美可爱小公主", rows.GetChild(0).GetComponent<ScoreTaxis_Element>().m_Name_Label.GetComponent<UILabel>().text);
            Assert.Equal("450", rows.GetChild(0).GetComponent<ScoreTaxis_Element>().m_Score_Label.GetComponent<UILabel>().text);
            Assert.Equal("300", rows.GetChild(1).GetComponent<ScoreTaxis_Element>().m_Score_Label.GetComponent<UILabel>().text);
            Assert.False(rows.GetChild(2).gameObject.activeSelf);

            // the way back: the entry's buttons work again; then twelve players, and a drag on a row
            // brings the later rows up, no further than the last allows, and back no further than the first
            game.Click("Panel-Theme-Taxis/Btn_Close");
            Assert.True(Shown("Panel-Attire-Theme") && !Shown("Panel-Theme-Taxis"));
            game.Click("Panel-Attire-Theme/Btn_Join");
            // Sent(7308) reaching 4 counts the four Join clicks of this test, so the entry's
            // button still sends after the ranking is closed.
            game.Until(() => Sent(7308) == 4, "the join's request");
            game.Click("Panel-Attire-Theme/Btn_Close");
            Assert.True(Shown("Panel-MatchEntryWindow"));
            // Ten more players with theme scores 10 to 19 join the two already ranked, giving the
            // twelve rows awaited below.
            for (int i = 0; i < 10; i++) ((JArray)game.Server.State["others"]).Add(new JObject { ["uid"] = "p" + i, ["name"] = "p" + i, ["theme"] = 10 + i });
            game.Click("Panel-MatchEntryWindow/mButtonTheme");
            game.Click("Panel-Attire-Theme/Btn_Taxis");
            game.Until(() => rows.GetChild(11).gameObject.activeSelf, "twelve rows");
            // A 2000 upward drag on the first row goes past the list's reach, so after Engine.Step
            // the list stops at top plus 130 * 0.001041667 * 4; a 2000 downward drag on the last
            // row brings it back exactly to top and no lower, both compared to 4 decimal places.
            float top = rows.position.y;
            Program.Send(rows.GetChild(0).gameObject, "OnDrag", new Vector2(0, 2000));
            Engine.Step(1f);
            Assert.Equal(top + 130 * 0.001041667f * 4, rows.position.y, 4);
            Program.Send(rows.GetChild(11).gameObject, "OnDrag", new Vector2(0, -2000));
            Engine.Step(1f);
            Assert.Equal(top, rows.position.y, 4);
        }
    }

    [Fact]
    public void OutfitMagicTurnsTheChosenOutfitIntoTheResultCard()
    {
        const string Win = "Panel-AttireMagicWindow/";
        const string Depot = "Panel-DepotWindow/";
        using (Game game = OnMap())
        {
            // the world map's depot button: the depot lists the clothes held, and picking one opens the magic on it
            game.Until(() => AttrireDepotHelper.InStance().FindAttireInstByID(4001) != null, "the clothes");
            game.Click("Panel-WorldMapWindow/Btn_Depot");
            // Row 2 holds 碎花连衣裙 and the list ends before row 7; picking row 2 closes the depot and
            // opens the magic window on that piece, quoted in the confirm text.
            game.Until(() => Shown(Depot + "m_ElementList[2]"), "the depot");
            Assert.Equal("碎花连衣裙", game.Text(Depot + "m_ElementList[2]/m_Label_Name"));
            Assert.False(Shown(Depot + "m_ElementList[7]"));
            game.Click(Depot + "m_ElementList[2]");
            Assert.False(Shown("Panel-DepotWindow"));
            Assert.Equal("碎花连衣裙", game.Text(Win + "m_Src_Button/m_Name_Label"));
            Assert.Equal("确定要对这件时装施展魔法吗？碎花连衣裙", game.Text(Win + "m_ToMagic_Button/m_Info_Label"));

            // The magic turns the piece into 星空礼服 (4002): gems drop to 80 on both sides and the
            // server holds two of 4002; one child under m_Attire_Point means the outfit picture
            // has been placed.
            game.Click(Win + "m_ToMagic_Button");
            game.Until(() => Shown(Win + "m_Result_Card"), "the result card");
            Assert.Equal("星空礼服", game.Text(Win + "m_Result_Card/m_Name_Label"));
            game.Until(() => Program.Find(Win + "m_Result_Card/m_Attire_Point").transform.childCount == 1, "the outfit's picture");
            Assert.Equal(80, (int)game.Server.State["gem"]);
            Assert.Equal(80, PlayerHelper.InStance().GetGem());
            JObject won = game.Server.State["clothes"].OfType<JObject>().First(c => (int)c["id"] == 4002);
            Assert.Equal(2, (int)won["num"]);
            // trying the result on is for VIP 4 and above
            game.Click(Win + "m_Result_Card");
            Assert.Equal("VIP4及以上才能试穿", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            // mVipLev is raised on the client only; the try-on window then shows the result's
            // dress.
            PlayerHelper.InStance().mVipLev = 4;
            game.Click(Win + "m_Result_Card");
            Assert.Equal("星空礼服", game.Text("Panel-TryOnWindow/DRESS"));
            Assert.True(Shown("Panel-TryOnWindow/DRESS"));

            // Taking the prize brings the client's depot count of 4002 to 2 to match the server,
            // shows the item window and hides the card.
            game.Click(Win + "Btn_GetPrize");
            game.Until(() => AttrireDepotHelper.InStance().FindAttireInstByID(4002).nNum == 2, "the depot");
            Assert.True(Shown("Panel-ItemGetWindow"));
            Assert.False(Shown(Win + "m_Result_Card"));

            // Exit goes back to the depot, where the source is used up; a piece that has no magic is refused
            game.Click(Win + "m_Exit_Button");
            // Row 2 now shows 星空礼服 where the source was; the refusal for row 5's piece leaves gems
            // at 80, so nothing is charged for it.
            Assert.Equal("星空礼服", game.Text(Depot + "m_ElementList[2]/m_Label_Name"));
            game.Click(Depot + "m_ElementList[5]");
            game.Click(Win + "m_ToMagic_Button");
            game.Until(() => game.Text("Panel-ConfirmWindow/m_Label_Text") == "这件时装不能施展魔法", "the refusal");
            Assert.Equal(80, (int)game.Server.State["gem"]);
        }
    }
}
