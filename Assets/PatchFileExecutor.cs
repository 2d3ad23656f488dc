/*
 * Writes each file from the patch buffer into persistentDataPath. It relies on the parser having
 * filled mPatchFileFormat and mContentFilePos, finds each file by offset from the data start,
 * rechecks its MD5, and overwrites the target. A file whose path falls outside the data folder, or
 * whose checksum is wrong, is logged and skipped without setting an error, so the stage still
 * succeeds.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class PatchFileExecutor : Foundation.IGComponent
{

    private Foundation.EErrorCode error;

    private int mExeFileCount = 0;

    public Foundation.EComponentType Type()
    {
        return Foundation.EComponentType.ECOMPONENT_TYPE_EXECUTOR;
    }

    public bool IsError()
    {
        return error != Foundation.EErrorCode.EERROR_CODE_OK;
    }

    public Foundation.EErrorCode GetError()
    {
        return error;
    }
	
    //从本地补丁文件取文件，覆盖到本地目录
    public IEnumerator Enable(Dispatcher disp)
    {
        yield return null;

        Debug.Log("更新文件-start");

        MemoryStream ms = new MemoryStream(disp.mPatchFileCtx);
        byte[] buffer = null;

        string datapath = string.Empty;
		datapath = Application.persistentDataPath + "/";
        // Resolved once so that IsInsideFolder compares absolute paths. The trailing slash keeps a
        // sibling folder that shares the same name prefix from matching.
        string basepath = Path.GetFullPath(datapath);

        for (int i = 0; i < disp.mPatchFileFormat.files.Count; ++i)
        {
            string dstfile = datapath + disp.mPatchFileFormat.files[i].name;
            if (!IsInsideFolder(basepath, dstfile))
            {
                DebugLogManager.LogError("文件:" + disp.mPatchFileFormat.files[i].name + "路径不在数据目录内");
                continue;
            }

            //从补丁包找出对应的文件字节流
            buffer = new byte[disp.mPatchFileFormat.files[i].length];
            //介质流定位到偏移位置
            ms.Seek(disp.mContentFilePos + disp.mPatchFileFormat.files[i].offset, SeekOrigin.Begin);
            ms.Read(buffer, 0, disp.mPatchFileFormat.files[i].length);

            //验证文件md5值
            string md5 = Utils.CalcMD5FromMemory(buffer);
            if (md5 != disp.mPatchFileFormat.files[i].md5)
            {
				DebugLogManager.LogError("文件:" + disp.mPatchFileFormat.files[i].name + "MD5值不匹配");
                continue;
            }

            //将文件写入persistentDataPath目录
            if (File.Exists(dstfile))
            {
                File.Delete(dstfile);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(dstfile));
            FileStream fs = File.Open(dstfile, FileMode.Create);
            fs.Write(buffer, 0, buffer.Length);
            fs.Flush();
            fs.Close();
            fs.Dispose();
            DebugLogManager.Log("执行更新" + i + "目标文件地址:" + dstfile);
            buffer = null;

            mExeFileCount++;
            // Yields once per written file to spread disk writes over frames; skipped files do not
            // yield.
            yield return null;
        }
        ms.Close();
		Debug.Log("更新文件--finish");
        ms.Dispose();
    }

    private static bool IsInsideFolder(string basepath, string path)
    {
        string fullpath = Path.GetFullPath(path);
        // The resolved path must be strictly longer than the base, so the data folder itself is
        // rejected. It must also start with the base, so names whose '..' segments climb out fail.
        return fullpath.Length > basepath.Length
            && fullpath.StartsWith(basepath, StringComparison.Ordinal);
    }

    public void Disable()
    {

    }

    public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
    {
    }
}
