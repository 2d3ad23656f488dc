/*
 * Enters the world map from server states set up by each test and checks what the map shows and
 * fetches: the player's name, the stage title and unlock progress, the evaluation icon,
 * activities, messages, prizes, sign-in popups, moving between maps, and the Back button. Re-entry
 * is driven by sending "Reset" to the map window or "ChangeLevel" after setting
 * GameData.m_nCurPoint. The tests wait on client state, because the map's data arrives through
 * server replies.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class WorldMapTests
{
    const string Map = "Panel-WorldMapWindow/";
    const string Hint = "Panel-MissionMapWindow/MapCondition/m_Label_Info";

    [Fact]
    public void EnteringShowsThePlayerAndFetchesTheMessageAndPrizeCentres()
    {
        using (Game game = OnMap(s =>
        {
            // Three cleared stages with scores 92, 85 and 95. The label shows 2/3, so two of them
            // count toward the unlock condition, and the S icon is shown.
            s["missions"] = JArray.Parse("[{id:1,score:92,avt:''},{id:2,score:85,avt:''},{id:3,score:95,avt:''}]");
            s["maxpoint"] = 3;
            s["point"] = 3;
            ((JArray)s["tidings"]).Add(JObject.Parse("{indx:3,type:1,param:'联赛开始',time:'2026-12-02 10:00:00'}"));
        }))
        {
            // The test waits for the prize centre to fill, then checks the counts fetched on
            // entry.
            game.Until(() => GameData.m_PrizeCenter.Count == 1, "the prize centre");
            Assert.Equal("丽丽", game.Text(Map + "m_Label_UserName"));
            Assert.Equal("3.海边度假", game.Text(Map + "m_MissionName_Label"));
            Assert.Equal("2/3", game.Text(Map + "m_Label_Unlock"));
            Assert.True(Shown(Map + "m_Icon_S"));
            Assert.False(Shown(Map + "m_Icon_A") || Shown(Map + "m_Icon_SS"));
            // The client keeps only the server's activities whose end time has not passed yet.
            Assert.Equal(game.Server.State["activities"].Count(a => (DateTime)a["end"] > DateTime.Now), ActivitiesHelper.InStance().mActivities.Count);
            Assert.Equal(3, HeartArenaHelper.InStance().mTicket);
            Assert.Equal(2, GameData.m_MessageCenter.Count);
            // The message maximum of 3 is the highest indx held after adding the tiding with indx
            // 3.
            Assert.Equal(3, GameData.m_nMessageMax);
            Assert.Equal("新手礼包", GameData.m_PrizeCenter[0].desc);
            Assert.Equal(1000, GameData.m_PrizeCenter[0].item[0].GetHLex());
            // stage 3 cleared and today's login prize not taken: the 7-day prize opens
            game.Until(() => Shown("Panel-LogInPrize"), "the 7-day prize");
            game.Until(() => Shown(Map + "Activities/m_Button_PrizeCenter"), "the prize-centre button");

            // a later entry asks only for what came after the highest numbers held
            game.Server.State["power"] = 17;
            ((JArray)game.Server.State["tidings"]).Add(JObject.Parse("{indx:4,type:6,param:'维护通知',time:'2026-12-03 10:00:00'}"));
            ((JArray)game.Server.State["prizes"]).Add(JObject.Parse("{flag:2,origin:2,desc:'比赛奖励',time:'',item:[{type:2,param:655360}]}"));
            // Rewinds the stored time of the last message-centre fetch before Reset re-enters the
            // map. Afterwards the new tiding takes the count to 3 and the maximum to 4, and the
            // new prize takes the prize maximum to 2.
            WorldMap.m_ftLastMsgCenterTime = -3600f;
            Program.Find("Panel-WorldMapWindow").SendMessage("Reset");
            game.Until(() => GameData.m_PrizeCenter.Count == 2, "the new prize");
            Assert.Equal(3, GameData.m_MessageCenter.Count);
            Assert.Equal(4, GameData.m_nMessageMax);
            Assert.Equal(2, GameData.m_nPrizeMax);
            Assert.Equal(17, PlayerHelper.InStance().GetPower());
        }
    }

    [Fact]
    public void MapSwitchMovesBetweenMapsAndShowsEachUnlockCondition()
    {
        using (Game game = OnMap(s =>
        {
            // With one stage cleared at a score of 100 and maxpoint 4, the map opens on map 1's
            // switch point, showing 1/3 toward the S condition.
            s["missions"] = JArray.Parse("[{id:1,score:100,avt:''}]");
            s["maxpoint"] = 4;
        }))
        {
            // on map 1's switch point: S condition, the girl facing right with the next-map arrow
            game.Until(() => Shown("Level-WorldMap/m_Switch_Next_Obj"), "the next-map arrow");
            Assert.Equal("切换地图", game.Text(Map + "m_MissionName_Label"));
            Assert.Equal("1/3", game.Text(Map + "m_Label_Unlock"));
            Assert.True(Shown(Map + "m_Icon_S") && Shown("Level-WorldMap/m_Right_Obj") && Shown("Level-WorldMap/m_Right_Idle"));
            Assert.Equal("领取条件：解锁下一关地图，需要达成3个S评价", game.Text(Hint));

            // The next-map arrow moves to map 2 and point 5, where the condition becomes three SS
            // evaluations.
            game.Click("Level-WorldMap/m_Switch_Next_Obj");
            game.Until(() => PlayerHelper.InStance().nMap == 2 && Shown("Level-WorldMap/m_Switch_Last_Obj"), "map 2");
            Assert.Equal(5, GameData.m_nCurPoint);
            Assert.True(Shown(Map + "m_Icon_SS") && !Shown(Map + "m_Icon_S"));
            Assert.Equal("0/3", game.Text(Map + "m_Label_Unlock"));
            game.Until(() => game.Text(Hint) == "领取条件：解锁下一关地图，需要达成3个SS评价", "map 2's condition");

            // a stage point leads nowhere: no arrow, and the girl and the chests stay
            GameData.m_nCurPoint = 6;
            Base.GetInit().SendMessage("ChangeLevel");
            game.Until(() => game.Text(Map + "m_MissionName_Label") == "4.面试新工作", "stage 4's title");
            // At a stage point the next-map arrow cannot be clicked, so game.Click throws an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => game.Click("Level-WorldMap/m_Switch_Next_Obj"));
            Assert.True(Shown("Level-WorldMap/m_Normal_Obj") && Shown("Panel-MissionMapWindow"));

            // Point 9 is map 2's switch point. Crossing over lands on point 10 of map 3, whose
            // condition uses the attire icon and a total of 20.
            GameData.m_nCurPoint = 9;
            Base.GetInit().SendMessage("ChangeLevel");
            game.Until(() => Shown("Level-WorldMap/m_Switch_Next_Obj"), "the next-map arrow");
            game.Click("Level-WorldMap/m_Switch_Next_Obj");
            game.Until(() => PlayerHelper.InStance().nMap == 3, "map 3");
            Assert.Equal(10, GameData.m_nCurPoint);
            Assert.True(Shown(Map + "m_Icon_Attire") && !Shown(Map + "m_Icon_SS"));
            Assert.EndsWith("/20", game.Text(Map + "m_Label_Unlock"));

            // going back lands on the last point of the lower map
            game.Until(() => Shown("Level-WorldMap/m_Switch_Last_Obj"), "the last-map arrow");
            // Going back from map 3 lands on point 9, the last point of map 2.
            game.Click("Level-WorldMap/m_Switch_Last_Obj");
            game.Until(() => PlayerHelper.InStance().nMap == 2, "map 2 again");
            Assert.Equal(9, GameData.m_nCurPoint);
        }
    }

    [Fact]
    public void SignInPopupsFollowTheServerAndTheCommentPromptShowsOncePerAccount()
    {
        using (Game game = OnMap(s =>
        {
            // The attendance day is 2 and the last sign-in is today, so the monthly window shows
            // two entries and the 7-day prize is marked taken (-1).
            s["missions"] = JArray.Parse("[{id:3,score:70,avt:''},{id:5,score:70,avt:''},{id:6,score:70,avt:''}]");
            s["attend"]["day"] = 2;
            s["attend"]["last"] = DateTime.Now.ToString("yyyy-MM-dd");
        }))
        {
            game.Until(() => Shown("Panel-MonthPrizeWindow"), "the monthly sign-in");
            Assert.Equal(2, MonthlyAttendHelper.InStance().mAttendInfos.Count);
            Assert.True(Shown("Panel-CommentOn"));
            // The comment prompt stores 1 under a key built from the account "tester" plus
            // "CommentOn", which keeps it from showing again.
            Assert.Equal(1, PlayerPrefs.GetInt("testerCommentOn"));
            // today's login prize is taken: no 7-day window
            Assert.Equal(-1, DailyAttendHelper.InStance().mHasAttendToday);
            Assert.False(Shown("Panel-LogInPrize"));

            // The prompt is hidden and the map is reset, then the engine runs for a while with a
            // condition that is never met, so any popup has time to appear.
            Program.Find("Panel-CommentOn").SetActive(false);
            Program.Find("Panel-WorldMapWindow").SendMessage("Reset");
            Engine.RunUntil(() => false, 1);
            Assert.False(Shown("Panel-CommentOn"));
        }
    }

    [Fact]
    public void BackLeavesTheMapForTheStartWindow()
    {
        using (Game game = OnMap())
        {
            // Back hides the map at once and clears the stored account.
            game.Click(Map + "Btn_Back");
            Assert.False(Shown("Panel-WorldMapWindow"));
            Assert.Equal(string.Empty, ShareManager.GetInit().mAccount);
            game.Until(() => Shown("Panel-StartWindow"), "the start window");
            // signed out, the window stays until the player starts again
            Engine.Run(2f, false);
            Assert.Equal("点击开始游戏", game.Text("Panel-StartWindow/m_Label_Status"));
            Assert.True(Shown("Panel-StartWindow/Btn_Config"));
            game.Click("Panel-StartWindow/m_Button_Start");
            game.Until(() => Shown("Panel-WorldMapWindow"), "the world map");
            Assert.Equal("tester", ShareManager.GetInit().mAccount);
        }
    }
}
