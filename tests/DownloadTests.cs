using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class DownloadTests
{
    const string Win = "Panel-WorldMapWindow/DownResWindow/";
    const string Rows = Win + "curTable/";

    static bool Data(string file) { return File.Exists(Path.Combine(Application.persistentDataPath, file)); }

    [Fact]
    public void DownloadWindowFetchesTheListsAndPacksIntoTheDataFolder()
    {
        using (Game game = OnMap())
        {
            // 图标:下载前来自 StreamingAssets,没有的给错误图;同一图标加载中的第二个请求也拿到图
            Texture a = null, b = null, c = null;
            DownloadManager.GetInit().LoadTexture(1001, t => a = t);
            DownloadManager.GetInit().LoadTexture(1002, t => b = t);
            DownloadManager.GetInit().LoadTexture(1002, t => c = t);
            game.Until(() => a != null && b != null && c != null, "the icons");
            Assert.Equal(new[] { "coat-1", "err", "err" }, new[] { a.name, b.name, c.name });

            // 第 4 张地图的包 31~40 不在下载服务器上:没有这一行
            MapHelper.InStance().mMaxMap = 4;
            game.Click("Panel-WorldMapWindow/DownResBtn");
            game.Until(() => Program.Find(Rows + "21~30/NameLab") != null && game.Text(Win + "TipsLab") != "", "the rows");
            Assert.Equal("您现在处于WIFI环境，可以放心下载哦~", game.Text(Win + "TipsLab"));
            Assert.Equal(new[] { "choujiang", "huodong", "21~30" }, Names(Program.Find(Win + "curTable")));
            Assert.True(Data("choujiang.txt") && Data("huodong.txt") && Data("21~30.txt") && !Data("31~40.txt"));
            Assert.False(Data("coat-2.unity3d"));

            game.Click(Rows + "21~30/DownBtn");
            game.Click(Rows + "choujiang/DownBtn");
            game.Until(() => Program.Find(Win + "curTable").transform.childCount == 2, "the pack's row to go");
            game.Until(() => game.Text(Rows + "choujiang/ProgressLab") == "已完成", "the lottery pack");
            Assert.True(Data("coat-2.unity3d") && Data("one-piece-dress-2.unity3d") && Data("deck-head-1.unity3d"));
            Assert.Equal("0%", game.Text(Rows + "huodong/ProgressLab"));

            c = null;
            DownloadManager.GetInit().LoadTexture(1002, t => c = t);
            game.Until(() => c != null, "the downloaded icon");
            Assert.Equal("coat-2", c.name);
        }
    }

    [Fact]
    public void OnMobileDataTheWarningAsksFirst()
    {
        using (Game game = OnMap(s => Engine.Device["network"] = "mobile"))
        {
            game.Click("Panel-WorldMapWindow/DownResBtn");
            game.Until(() => Shown("Panel-CueWindow") && Program.Find(Rows + "21~30") != null, "the warning");
            Assert.Equal("您现在处于运营商流量环境，下载需要消耗流量,是否需继续下载？", game.Text("Panel-CueWindow/m_Label_Text"));
            Assert.Equal(Color.red, Program.Find(Win + "TipsLab").GetComponent<UILabel>().color);
            Assert.False(Data("coat-2.unity3d"));

            // 确定后不再提示,点下载就下完
            game.Click("Panel-CueWindow/m_Button_OK");
            game.Click(Rows + "21~30/DownBtn");
            game.Until(() => Program.Find(Win + "curTable").transform.childCount == 2, "the pack's row to go");
            Assert.False(Shown("Panel-CueWindow"));
            Assert.True(Data("coat-2.unity3d"));
        }
    }

    [Fact]
    public void BundlesInTheDataFolderGiveTheirObjectAndOffsetTextAndAMissingOneNothing()
    {
        using (Game game = new Game().Start())
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "girl-1.unity3d"), "GameObject");
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "offset-1.unity3d"), "{ \"scripts\": [\"OffsetFile\"], \"values\": { \"m_Offset_File\": \"0,12,40\" } }");
            GameObject obj = null, none = null;
            TextAsset offset = null, noText = null;
            DownloadManager.GetInit().LoadGameObject("girl-1", o => obj = o);
            DownloadManager.GetInit().LoadTextAsset("offset-1", t => offset = t);
            DownloadManager.GetInit().LoadGameObject("none-1", o => none = o);
            DownloadManager.GetInit().LoadTextAsset("none-1", t => noText = t);
            game.Until(() => obj != null && offset != null, "the bundles");
            Assert.Equal("girl-1", obj.name);
            Assert.Equal("0,12,40", offset.text);
            Engine.Run(0.2f, false);
            Assert.Null(none);
            Assert.Null(noText);
            Assert.Contains(Engine.Log, l => l.StartsWith("Couldn't open file") && l.Contains("none-1"));
            Assert.Contains(Engine.Log, l => l.StartsWith("MemoryErr_"));
        }
    }

    static string[] Names(GameObject table)
    {
        System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
        foreach (Transform row in table.transform) names.Add(row.name);
        return names.ToArray();
    }
}
