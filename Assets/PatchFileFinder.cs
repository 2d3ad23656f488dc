/*
 * Looks in persistentDataPath for an already saved patch named mPatchFileName. If it exists, the
 * whole file is loaded into mPatchFileCtx so the Dispatcher can skip downloading. The outcome is
 * reported only through GetError, as FIND or NOTFOUND; IsError always returns false, so neither
 * case stops the pipeline.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Patch file finder.
/// </summary>
public class PatchFileFinder : Foundation.IGComponent
{
    private Foundation.EErrorCode error;

    public Foundation.EComponentType Type()
    {
        return Foundation.EComponentType.ECOMPONENT_TYPE_FILEFINDER;
    }

    public bool IsError()
    {
        return false;
    }

    public Foundation.EErrorCode GetError()
    {
        return error;
    }

    public IEnumerator Enable(Dispatcher disp)
    {
		//更新文件所在地址（persistentDataPath目录）
        string datapath = string.Empty;
        // This is the same name the Dispatcher builds from the version, for example
        // 1.2-android.patch.
        datapath = Application.persistentDataPath + "/" + disp.mPatchFileName;
        if (File.Exists(datapath))
        {
            Debug.Log("Find patch:" + datapath);
            error = Foundation.EErrorCode.EERROR_CODE_FILEFINDER_FIND;
            disp.mPatchFileCtx = File.ReadAllBytes(datapath);
        }
        else
        {
            Debug.Log("Can't Find Patch File at:" + datapath);
            error = Foundation.EErrorCode.EERROR_CODE_FILEFINDER_NOTFOUND;
        }

        yield return null;
    }

    public void Disable()
    {
    }

    public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
    {
    }
}
