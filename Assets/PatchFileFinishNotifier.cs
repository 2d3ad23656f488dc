/*
 * Last pipeline stage: it does no work and never fails. While it is the running stage, its Monitor
 * sends an OK status tagged ECOMPONENT_TYPE_FINISH, so the monitor can tell that the update
 * completed.
 */
using System;
using System.Collections;
using UnityEngine;

//更新流程结束通知
public class PatchFileFinishNotifier : Foundation.IGComponent
{
    public Foundation.EComponentType Type()
    {
        return Foundation.EComponentType.ECOMPONENT_TYPE_FINISH;
    }

    public IEnumerator Enable(Dispatcher disp)
    {
        yield return null;
    }

    public bool IsError()
    {
        return false;
    }

    public Foundation.EErrorCode GetError()
    {
        return Foundation.EErrorCode.EERROR_CODE_OK;
    }

    public void Disable()
    {
    }

    public void Monitor(Dispatcher disp, Foundation.IMonitor notify)
    {
        if (notify != null)
            notify.NotifyStatus(Type(), Foundation.EErrorCode.EERROR_CODE_OK, 0);
    }
}
