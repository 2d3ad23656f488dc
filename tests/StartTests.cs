using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerSignsInAndGetsTheNameScreen()
    {
        using (Game game = new Game().Start())
        {
            game.Until(() => Program.Find("Panel-UserName").activeInHierarchy, "the name screen");
            Assert.Equal("tester", (string)game.Server.State["uid"]);
            Assert.Equal("tester", Singleton<PlayerHelper>.InStance().mUID);
            Assert.True(Program.Find("Panel-StartWindow").activeInHierarchy);
        }
    }

    [Fact]
    public void KnownPlayerGoesStraightToTheWorldMap()
    {
        using (Game game = new Game())
        {
            game.Server.State["name"] = "丽丽";
            game.Start();
            game.Until(() => Program.Find("Panel-WorldMapWindow").activeInHierarchy, "the world map");
            Assert.False(Program.Find("Panel-StartWindow").activeInHierarchy);
            Assert.Equal("丽丽", Singleton<PlayerHelper>.InStance().mName);
            Assert.Equal(5000, Singleton<PlayerHelper>.InStance().GetMoney());
        }
    }
}
