using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The start window: runs the hot patch, showing its progress and errors, then goes on to the game.
/// </summary>
public class StartWindow : MonoBehaviour, Foundation.IMonitor
{
    public UILabel m_Label_Status;
    private bool m_bUpdateFinish = false;
    private Foundation.EErrorCode m_eUpdateError = Foundation.EErrorCode.EERROR_CODE_OK;

    void Start()
    {
        StartCoroutine(HotUpdate());
    }

    IEnumerator HotUpdate()
    {
        ServerInfo info = ServerInfo.GetInit();
        m_Label_Status.text = "检查更新...";
        Dispatcher disp = UpdateManager.CreateUpdateDispatcher();
        disp.StartCoroutine(disp.StartUpdate(info.PatchVersion, info.PatchHost, info.PatchCheckSum,
            new PatchFileDownloader(), new MD5MemoryComparator(), new PatchFileParser(), new PatchFileExecutor(), this));
        while (!m_bUpdateFinish && m_eUpdateError == Foundation.EErrorCode.EERROR_CODE_OK)
            yield return null;
        if (!m_bUpdateFinish)
            yield break;
        //下载的补丁存到数据目录，下次启动直接使用
        string patchfile = Application.persistentDataPath + "/" + disp.mPatchFileName;
        if (!File.Exists(patchfile))
            File.WriteAllBytes(patchfile, disp.mPatchFileCtx);
        UpdateManager.DestoryUpdateDispatcher();
        m_Label_Status.text = "更新完成";
    }

    public void NotifyStatus(Foundation.EComponentType type, Foundation.EErrorCode code, int param)
    {
        if (code != Foundation.EErrorCode.EERROR_CODE_OK)
        {
            m_eUpdateError = code;
            m_Label_Status.text = "更新失败 错误码:" + (int)code;
            return;
        }
        switch (type)
        {
            case Foundation.EComponentType.ECOMPONENT_TYPE_DOWNLOADER:
                m_Label_Status.text = "下载更新 " + (param / 10) + "%";
                break;
            case Foundation.EComponentType.ECOMPONENT_TYPE_COMPARATOR:
                m_Label_Status.text = "校验更新...";
                break;
            case Foundation.EComponentType.ECOMPONENT_TYPE_PATCHPARSER:
                m_Label_Status.text = "解析更新...";
                break;
            case Foundation.EComponentType.ECOMPONENT_TYPE_FINISH:
                m_bUpdateFinish = true;
                break;
        }
    }
}
