/*
 * Checks the game's start-up update against patch files built in memory. A patch is either placed
 * in the data folder with a matching checksum or left for the GameServer to serve. Each test
 * starts the game, then reads the start window's status label or the extracted files. The cases
 * are a clean install, a patch whose checksum fails the comparator, a patch with one file whose
 * checksum fails, and a file name that climbs out of the data folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;
using static Game;

public class HotPatchTests
{
    const string Status = "Panel-StartWindow/m_Label_Status";

    static string DataFile(string name) { return Path.Combine(Engine.DataPath, name); }

    /// <summary>A patch as the patch tool lays it out; a file given as name=text, a name ending in ! gets a wrong MD5.</summary>
    static byte[] Patch(params string[] files)
    {
        // The header and the data section are built side by side, and each file's offset is the
        // data length written so far. So "a.txt=local" and "sub/b.txt=deep" get offsets 0 and 5,
        // with lengths 5 and 4. Only the text between the first and any second '=' becomes the
        // content.
        PatchFileFormat format = new PatchFileFormat { version = "1.0.1" };
        MemoryStream data = new MemoryStream();
        foreach (string f in files)
        {
            string[] kv = f.Split('=');
            byte[] bytes = Encoding.UTF8.GetBytes(kv[1]);
            bool bad = kv[0].EndsWith("!");
            format.files.Add(new PatchFileFormat.PatchFileInfo { name = kv[0].TrimEnd('!'), md5 = bad ? "0" : Utils.CalcMD5FromMemory(bytes), offset = (int)data.Length, length = bytes.Length });
            data.Write(bytes, 0, bytes.Length);
        }
        byte[] head = PatchFileFormat.Serialize(format);
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        // The finished patch is the header length as a four-byte integer, then the serialized
        // header, then the data section.
        bw.Write(head.Length);
        bw.Write(head);
        bw.Write(data.ToArray());
        return ms.ToArray();
    }

    /// <summary>Puts a patch in the data folder, matching the settings' checksum, with no patch host to reach.</summary>
    static void PlaceLocally(byte[] patch)
    {
        Directory.CreateDirectory(Engine.DataPath);
        File.WriteAllBytes(DataFile("1.0.1-android.patch"), patch);
        // The expected checksum is the patch's MD5 in upper case. It is set after the Game is
        // constructed, because the constructor clears ServerInfo's instance.
        ServerInfo.GetInit().PatchCheckSum = Utils.CalcMD5FromMemory(patch).ToUpper();
        Engine.Hosts["res.example"] = "127.0.0.1:1";
    }

    [Fact]
    public void PatchInTheDataFolderIsUsedWithoutDownloading()
    {
        using (Game game = new Game())
        {
            PlaceLocally(Patch("a.txt=local", "sub/b.txt=deep"));
            game.Start();
            game.Until(() => Shown("Panel-UserName"), "the update and sign-in");
            Assert.Equal("local", File.ReadAllText(DataFile("a.txt")));
            Assert.Equal("deep", File.ReadAllText(DataFile("sub/b.txt")));
        }
    }

    [Fact]
    public void WrongChecksumStopsTheUpdateWithTheComparatorsError()
    {
        using (Game game = new Game())
        {
            // No patch is placed locally, so res.example still maps to the GameServer. The test
            // expects this checksum to fail the comparator's check and no patch_version.txt to be
            // written.
            ServerInfo.GetInit().PatchCheckSum = "00000000000000000000000000000000";
            game.Start();
            game.Until(() => game.Text(Status).StartsWith("更新失败"), "the error");
            Assert.Equal("更新失败 错误码:" + (int)Foundation.EErrorCode.EERROR_CODE_COMPARATOR_PATCHFILE_CHECKSUM_FAILED, game.Text(Status));
            Assert.False(File.Exists(DataFile("patch_version.txt")));
        }
    }

    [Fact]
    public void FileWithAWrongChecksumStopsTheUpdateBeforeAnythingIsWritten()
    {
        using (Game game = new Game())
        {
            PlaceLocally(Patch("a.txt=fine", "b.txt!=tampered"));
            game.Start();
            game.Until(() => game.Text(Status).StartsWith("更新失败"), "the error");
            Assert.Equal("更新失败 错误码:" + (int)Foundation.EErrorCode.EERROR_CODE_PARSER_FILE_CHECKSUM_FAILED, game.Text(Status));
            // a.txt comes before the bad file yet is absent, so every file's checksum must pass
            // before any file is written.
            Assert.False(File.Exists(DataFile("a.txt")));
        }
    }

    [Fact]
    public void FileNameLeavingTheDataFolderIsSkipped()
    {
        using (Game game = new Game())
        {
            string outside = Path.Combine(Path.GetDirectoryName(Engine.DataPath), Path.GetFileName(Engine.DataPath) + "-escaped.txt");
            // The first name climbs one level out of the data folder to a sibling file. The update
            // must skip it, still write ok.txt and go on to sign-in.
            PlaceLocally(Patch("../" + Path.GetFileName(outside) + "=evil", "ok.txt=good"));
            game.Start();
            game.Until(() => Shown("Panel-UserName"), "the update and sign-in");
            Assert.False(File.Exists(outside));
            Assert.Equal("good", File.ReadAllText(DataFile("ok.txt")));
        }
    }
}
