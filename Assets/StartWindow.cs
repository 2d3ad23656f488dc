/*
 * Drives startup in order: the hot patch coroutine, platform login, then the player data request.
 * The window passes itself as the patch monitor, so NotifyStatus writes progress to the status
 * label and sets the finish flag or error code that the coroutine polls each frame. Login starts
 * only after patching finishes. The data reply fills PlayerHelper and PlayerMissionHelper, then
 * opens the name panel or the world map.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The start window: runs the hot patch, showing its progress and errors, signs in on the platform, and
/// loads the player's data, then opens the name screen for a new player or the world map.
/// </summary>
public class StartWindow : MonoBehaviour, Foundation.IMonitor
{
    public UILabel m_Label_Status;
    public GameObject m_Loading;
    public GameObject m_Button_Start;
    /// <summary>
    /// Set by NotifyStatus at the finish stage; together with m_eUpdateError it ends the wait loop
    /// in HotUpdate.
    /// </summary>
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
        // Waits one frame at a time. An error code ends the wait, and the yield break below then
        // stops startup with the failure text still shown.
        while (!m_bUpdateFinish && m_eUpdateError == Foundation.EErrorCode.EERROR_CODE_OK)
            yield return null;
        if (!m_bUpdateFinish)
            yield break;
        //下载的补丁存到数据目录，下次启动直接使用
        string patchfile = Application.persistentDataPath + "/" + disp.mPatchFileName;
        // A file already at that path is not overwritten. The bytes are read from disp before the
        // dispatcher is destroyed.
        if (!File.Exists(patchfile))
            File.WriteAllBytes(patchfile, disp.mPatchFileCtx);
        UpdateManager.DestoryUpdateDispatcher();
        m_Label_Status.text = "更新完成";
        Login();
    }

    //从世界地图返回开始界面:已注销,玩家点开始时再登录
    void Reset()
    {
        m_Label_Status.text = "点击开始游戏";
        m_Button_Start.SetActive(true);
    }

    //设置按钮
    void Open_GameConfig()
    {
        Base.GetInit().GetWindow("Panel-GameConfigWindow").SetActive(true);
    }

    void Login()
    {
        // The button stays hidden from here on; Reset is what shows it again.
        m_Button_Start.SetActive(false);
        m_Label_Status.text = "登录中...";
        ShareManager.GetInit().LoginPlatform(OnLogin);
    }

    void OnLogin(string account)
    {
        // The account becomes the UID that the data request below sends.
        Singleton<PlayerHelper>.InStance().mUID = account;
        RequestBasicDataFromServer();
    }

    //请求玩家基础数据,没有昵称时先创建昵称
    void RequestBasicDataFromServer()
    {
        m_Loading.SetActive(true);
        CSAskLadyInfo req = new CSAskLadyInfo();
        req.uid = Singleton<PlayerHelper>.InStance().mUID;
        UnityHttpHelper.InStance().Post(req, 10000, delegate(Newtonsoft.Json.Linq.JObject resp)
        {
            m_Loading.SetActive(false);
            int nResult = (int)resp["result"];
            // On failure the notice is shown, and this window stays open with the start button
            // hidden.
            if (nResult != (int)E_EACT.E_EACT_SUCCEED)
            {
                GameData.ShowNotice(nResult);
                return;
            }
            // Both helpers are filled before nMaxActivePoint and mName are read below.
            Singleton<PlayerHelper>.InStance().Initialize(resp);
            Singleton<PlayerMissionHelper>.InStance().Initialize(resp);
            //世界地图上站在已到达的最远地图点
            GameData.m_nCurPoint = Singleton<PlayerHelper>.InStance().nMaxActivePoint;
            // A player with no name gets the name panel, and this window stays active.
            if (Singleton<PlayerHelper>.InStance().mName == string.Empty)
            {
                Base.GetInit().GetWindow("Panel-UserName").SetActive(true);
                return;
            }
            Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(true);
            Base.GetInit().GetWindow("Panel-WorldMapWindow").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
            Base.GetInit().SendMessage("ChangeLevel", SendMessageOptions.DontRequireReceiver);
            gameObject.SetActive(false);
        });
    }

    public void NotifyStatus(Foundation.EComponentType type, Foundation.EErrorCode code, int param)
    {
        // Any non-OK code from any stage is kept and ends the wait in HotUpdate.
        if (code != Foundation.EErrorCode.EERROR_CODE_OK)
        {
            m_eUpdateError = code;
            m_Label_Status.text = "更新失败 错误码:" + (int)code;
            return;
        }
        switch (type)
        {
            case Foundation.EComponentType.ECOMPONENT_TYPE_DOWNLOADER:
                // Integer division by 10, so param 755 shows 75%.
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
