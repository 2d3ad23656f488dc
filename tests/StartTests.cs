using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void NewPlayerSignsInAndGetsTheNameScreen()
    {
        using (Game game = NameScreen())
        {
            Assert.Equal("tester", (string)game.Server.State["uid"]);
            Assert.Equal("tester", Singleton<PlayerHelper>.InStance().mUID);
            Assert.True(Shown("Panel-StartWindow"));
        }
    }

    [Fact]
    public void KnownPlayerGoesStraightToTheWorldMap()
    {
        using (Game game = OnMap())
        {
            Assert.False(Shown("Panel-StartWindow"));
            Assert.Equal("丽丽", Singleton<PlayerHelper>.InStance().mName);
            Assert.Equal(5000, Singleton<PlayerHelper>.InStance().GetMoney());
        }
    }
}
