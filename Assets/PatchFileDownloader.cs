using System;
using System.Collections;
using UnityEngine;

public class PatchFileDownloader : Foundation.IGComponent, Foundation.INetModule
{
    WWW www = null;
    int progress = 0;
    private Foundation.EErrorCode error;

    public Foundation.EComponentType Type()
    {
        return Foundation.EComponentType.ECOMPONENT_TYPE_DOWNLOADER;
    }

    public bool IsError()
    {
        return error != Foundation.EErrorCode.EERROR_CODE_OK;
    }

    public Foundation.EErrorCode GetError()
    {
        return error;
    }
    public IEnumerator Enable(Dispatcher disp)
    {
        try
        {
			//加载更新文件地址
            www = new WWW(disp.mPatchFileURL);
        }
        catch (Exception ex)
        {
            Debug.Log("MemoryErr_" + ex.ToString());
        }
        yield return null;
    }

    public IEnumerator WaitingForDownloadComplete(Dispatcher disp)
    {
        while (!www.isDone)
        {
            // Scaled to 0..1000, so a progress of 0.25 becomes 250.
            progress = Convert.ToInt32(www.progress * 1000);
            yield return null;
        }
        // On error mPatchFileCtx is left untouched, and the comparator later catches that.
        if (www.error != null)
        {
            error = Foundation.EErrorCode.EERROR_CODE_DOWNLOADER_FAILED;
            yield break;
        }

        yield return null;

        disp.mPatchFileCtx = (byte[])www.bytes.Clone();
    }

    public void Disable()
    {
        try
        {
            www.Dispose();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
        www = null;
    }

    public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
    {
        if (www != null)
            notify.NotifyStatus(Type(), error, progress);
    }
}
