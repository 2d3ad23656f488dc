/*
 * Checks the name screen that a new player reaches after sign-in. The random button fills in a
 * name, and a valid name is committed, stored on the server and leads to the world map. An empty
 * name or one with a special character is refused on the client, so the server's name stays empty.
 * A name that is already taken brings up a cue whose OK button fills in a numbered name.
 */
using UnityEngine;
using Xunit;
using static Game;

public class UserNameTests
{
    /// <summary>
    /// Path of the name entry label; game.Type and game.Text use it to set and read the name being
    /// entered.
    /// </summary>
    const string Name = "Panel-UserName/m_UserNameLabel";

    [Fact]
    public void NewNameIsCreatedAndLeadsToTheWorldMap()
    {
        using (Game game = NameScreen())
        {
            game.Type(Name, "");
            game.Click("Panel-UserName/Btn_Random");
            Assert.NotEqual("", game.Text(Name));
            game.Type(Name, "丽丽");
            game.Click("Panel-UserName/Btn_Commit");
            game.Until(() => Shown("Panel-WorldMapWindow"), "the world map");
            Assert.Equal("丽丽", (string)game.Server.State["name"]);
            Assert.Equal("丽丽", Singleton<PlayerHelper>.InStance().mName);
            // The test waits for the name screen to close after the map is already shown.
            game.Until(() => !Shown("Panel-UserName"), "the name screen to close");
        }
    }

    [Fact]
    public void EmptyAndSpecialCharacterNamesAreRefusedBeforeSending()
    {
        using (Game game = NameScreen())
        {
            game.Type(Name, "");
            game.Click("Panel-UserName/Btn_Commit");
            // The empty-name check is read right after the click, with no wait, because no server
            // call is made.
            Assert.Equal("名称不能为空哦！", game.Text("Panel-ConfirmWindow/m_Label_Text"));
            game.Type(Name, "丽#丽");
            game.Click("Panel-UserName/Btn_Commit");
            // The special-character cue names the bad character and shows no OK button. It closes
            // by itself, and the name label is cleared.
            Assert.Equal("存在特殊字符【#】,请重新注册！", game.Text("Panel-CueWindow/m_Label_Text"));
            Assert.False(Program.Find("Panel-CueWindow/m_Button_OK").activeSelf);
            game.Until(() => !Program.Find("Panel-CueWindow").activeSelf, "the cue to close");
            Assert.Equal("", game.Text(Name));
            Assert.Equal("", (string)game.Server.State["name"]);
        }
    }

    [Fact]
    public void TakenNameOffersTheNameWithANumber()
    {
        using (Game game = NameScreen())
        {
            // Keeps the random name that filled the label before anything was typed.
            string random = game.Text(Name);
            game.Type(Name, "小美");
            game.Click("Panel-UserName/Btn_Commit");
            game.Until(() => Shown("Panel-CueWindow"), "the offer");
            game.Click("Panel-CueWindow/m_Button_OK");
            // After OK, the label holds that earlier random name followed by one or two digits,
            // and the server name stays empty.
            Assert.Matches("^" + random + "[0-9]{1,2}$", game.Text(Name));
            Assert.Equal("", (string)game.Server.State["name"]);
        }
    }
}
