using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void NewPlayerIsUpdatedSignsInAndGetsTheNameScreen()
    {
        using (Game game = NameScreen())
        {
            // the patch downloaded from the patch host: its files written to the data folder, the patch kept
            Assert.Equal("1.0.1", File.ReadAllText(Path.Combine(Engine.DataPath, "patch_version.txt")));
            Assert.True(File.Exists(Path.Combine(Engine.DataPath, "tips.txt")));
            Assert.True(File.Exists(Path.Combine(Engine.DataPath, "1.0.1-android.patch")));
            Assert.Equal("tester", (string)game.Server.State["uid"]);
            Assert.Equal("tester", Singleton<PlayerHelper>.InStance().mUID);
            Assert.True(Shown("Panel-StartWindow"));
        }
    }
}
