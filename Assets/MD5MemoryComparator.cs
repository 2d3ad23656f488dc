/*
 * Checks the whole patch buffer against the expected checksum before parsing. A null buffer is
 * reported as a download failure and a mismatch as a patch checksum failure; otherwise error stays
 * OK.
 */
using System;
using System.Collections;
using UnityEngine;

public class MD5MemoryComparator : Foundation.IGComponent
{
    private Foundation.EErrorCode error;
    public Foundation.EComponentType Type()
    {
        return Foundation.EComponentType.ECOMPONENT_TYPE_COMPARATOR;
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
        if (disp.mPatchFileCtx == null)
        {
            error = Foundation.EErrorCode.EERROR_CODE_DOWNLOADER_FAILED;
            yield break;
        }
        string strCalcMD5 = Utils.CalcMD5FromMemory(disp.mPatchFileCtx);

        // This is an exact string compare, which matches because both sides are lowercase hex.
        if (strCalcMD5 != disp.mPatchFileCheckSum)
        {
            error = Foundation.EErrorCode.EERROR_CODE_COMPARATOR_PATCHFILE_CHECKSUM_FAILED;
            yield break;
        }
    }

    public void Disable()
    {

    }

    public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
    {
        // Reports the current error code with progress 0 each frame while this stage runs.
        notify.NotifyStatus(Type(), error, 0);
    }
}
