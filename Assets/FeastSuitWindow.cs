/*
 * Window for a feast suit exchange event. On enable it looks up the event's activity data and asks
 * the feast helper to initialize. On success it starts a one-second countdown, fills the
 * description and material counts, and maps the helper's prize list onto a pool of 31 rows. Start
 * wires the buttons, blanks the labels and builds the row pool, and the countdown is cancelled on
 * disable. The background press and both close buttons delete the window; the detail button opens
 * the detail popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class FeastSuitWindow : MonoBehaviour
{
    public GameObject mBG;

    public GameObject mButtonClose;

    public GameObject mButtonDoMission;

    public GameObject mButtonDetail;

    public UILabel mLabelTitle;

    // 倒计时
    public UILabel mLabelCountDown;

    // 按钮上的说明
    public UILabel mLabelDetail;

    public UILabel mLabelGetMaterial;

    // 补充信息
    public UILabel mLabelDesc;

    public UILabel mLabelMaterial;

    public GameObject mElementPrefab;

    public GameObject mScrollObj;

    public GameObject mGridObj;


    private List<GameObject> mElementList = new List<GameObject>();

    /// <summary>
    /// Activity entry whose end time drives the countdown; replaced on each enable, and a null
    /// value blanks the countdown.
    /// </summary>
    private ActivityCtx m_Data = new ActivityCtx();


    // 字体颜色
    private String m_strNormal = "[AC6546]";
    /// <summary>
    /// NGUI color tags: m_strNormal and m_strBlue open a color and m_strEnd closes it around each
    /// text piece.
    /// </summary>
    private String m_strBlue = "[3CACA2]";
    private String m_strEnd = "[-]";

    void Start()
    {
        UIEventListener.Get(mBG).onPress = ClosePress;
        UIEventListener.Get(mButtonClose).onClick = Close;
        // The do-mission button also just closes the window.
        UIEventListener.Get(mButtonDoMission).onClick = Close;
        UIEventListener.Get(mButtonDetail).onClick = ShowDetailWindow;

        InitUI();
        CreateElement();
        // Start runs after the first OnEnable, so this fills rows from whatever prizes the helper
        // already holds; the reply handler refreshes them again.
        RefreshElement();
    }

    #region 描述数据显示&初始化表格

    // 生成滑动表格
    private void CreateElement()
    {
        int nNum = 30;
        // As in the ranking window, the prefab itself is row 0, giving 31 rows.
        mElementList.Add(mElementPrefab);
        for (int nIndex = 0; nIndex < nNum; nIndex++)
        {
            GameObject element = (GameObject)Instantiate(mElementPrefab);
            element.name = nIndex.ToString();
            element.transform.parent = mGridObj.transform;
            element.transform.localScale = new Vector3(1f, 1f, 1f);
            mElementList.Add(element);
        }
        mGridObj.SendMessage("Reposition", SendMessageOptions.RequireReceiver);
        mScrollObj.SendMessage("ResetPosition", SendMessageOptions.RequireReceiver);
    }

    // 刷新 Element
    public void RefreshElement()
    {
        // Prizes are copied into a local list; row i shows prize i, rows past the prize count are
        // hidden and prizes beyond 31 have no row.
        List<FeastContent> data = new List<FeastContent>();
        for(int i = 0; i < Singleton<FeastSuitHelper>.InStance().mFeastPrizes.Count; i ++)
        {
            data.Add(Singleton<FeastSuitHelper>.InStance().mFeastPrizes[i]);
        }

        for (int nIndex = 0; nIndex < mElementList.Count; nIndex ++)
        {
            if (nIndex >= data.Count)
            {
                mElementList[nIndex].SetActive(false);
            }
            else
            {
                mElementList[nIndex].SetActive(true);
                mElementList[nIndex].GetComponent<FeastSuit_Element>().SetData(data[nIndex]);
            }
        }

    }

    // 文本内容 部分由服务器下发由客户端配置
    private void InitUI()
    {
        // Server-driven text arrives later through RefreshUI; until then these labels are blank
        // and the button labels are fixed.
        mLabelTitle.text = string.Empty;
        mLabelCountDown.text = string.Empty;

        mLabelDetail.text = "活动详情";
        mLabelGetMaterial.text = "去做任务获得>>";

        mLabelDesc.text = string.Empty;
        mLabelMaterial.text = string.Empty;
    }

    // 根据数据刷新文本描述
    public void RefreshUI()
    {
        mLabelTitle.text = Singleton<FeastSuitHelper>.InStance().mFeastName;

        // 补充文本
        string strContent = string.Empty;

        // 套装材料描述
        MaterialTle desc = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(Singleton<FeastSuitHelper>.InStance().mMaterialID);
        // Without a material entry both description labels keep the text they already had.
        if (desc == null)
        {
            strContent = string.Empty;
        }
        else
        {
            strContent = string.Empty;

            strContent += m_strNormal;
            strContent += "做任务有几率获得";
            strContent += m_strEnd;

            strContent += m_strBlue;
            strContent += string.Format("“{0}”", desc.strName);
            strContent += m_strEnd;

            strContent += m_strNormal;
            strContent += "，收集一定数量后";
            strContent += m_strEnd;
            strContent += "\n";

            strContent += m_strNormal;
            strContent += "可以兑换下列套装";
            strContent += m_strEnd;

            mLabelDesc.text = strContent;

            // 回复
            strContent = string.Empty;

            // 获得的数量
            int nNum = 0;
            // A missing depot entry counts as 0 owned.
            LadiesAsset item = Singleton<MaterialDepotHelper>.InStance().FindMaterial(Singleton<FeastSuitHelper>.InStance().mMaterialID);
            if (item != null)
            {
                nNum = item.num;
            }
            strContent += m_strNormal;
            strContent += string.Format("当前拥有“{0}”", desc.strName);
            strContent += m_strEnd;

            strContent += m_strBlue;
            strContent += string.Format("{0}", nNum);
            strContent += m_strEnd;

            strContent += m_strNormal;
            strContent += "个";
            strContent += m_strEnd;
            strContent += "\n";

            strContent += m_strNormal;
            strContent += string.Format("今日获得“{0}”", desc.strName);
            strContent += m_strEnd;

            strContent += m_strBlue;
            // Today's count comes from the feast helper, not from the material depot.
            strContent += string.Format("{0}", Singleton<FeastSuitHelper>.InStance().mMaterialToday);
            strContent += m_strEnd;

            strContent += m_strNormal;
            strContent += "个";
            strContent += m_strEnd;

            mLabelMaterial.text = strContent;
        }
    }

    #endregion

    void Update()
    {

    }

    #region UIWindow
    // 界面激活服务器询问数据
    private void OnEnable()
    {
        // 请求服务器数据之前必须设置好ID 不然数据刷新不出来
        m_Data = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Horo_1);


        // The request is sent on every enable; a failed reply shows nothing and starts no
        // countdown.
        Singleton<FeastSuitHelper>.InStance().OnAskFeastInitialize((resp) => {
            int nRet = int.Parse(resp["result"].ToString());
            // On success the countdown runs at once and then every second until OnDisable cancels
            // it.
            if (nRet == (int)NoticeType.Notice_Success)
            {
                // 请求成功之后开启倒计时
                InvokeRepeating("ShowCountDown", 0, 1f);
                // 罗列物品
                RefreshUI();
                RefreshElement();
            }
        });
    }

    private void OnDisable()
    {
        // Pairs with the InvokeRepeating in OnEnable, so re-enabling doesn't stack countdowns.
        CancelInvoke("ShowCountDown");
    }

    // 倒计时
    private void ShowCountDown()
    {
        string strCountDown = string.Empty;
        if (m_Data == null)
        {
            strCountDown = string.Empty;
        }
        else
        {
            // Remaining time is end minus local now, shown by component: 1 day 2 h 3 min 4 s shows
            // 1, 2, 3 and 4 between language entries; past the end time the components turn
            // negative.
            TimeSpan time = m_Data.end.Subtract(DateTime.Now);
            strCountDown += Singleton<LanguageHelper>.InStance().FindLanguage(50258) + string.Format("{0}", time.Days) + Singleton<LanguageHelper>.InStance().FindLanguage(50259)
                + string.Format("{0}", time.Hours) + Singleton<LanguageHelper>.InStance().FindLanguage(50260)
                + string.Format("{0}", time.Minutes) + Singleton<LanguageHelper>.InStance().FindLanguage(50261)
                + string.Format("{0}", time.Seconds) + Singleton<LanguageHelper>.InStance().FindLanguage(50262);
        }

        mLabelCountDown.text = strCountDown;
    }

    // 关闭界面
    private void ClosePress(GameObject go, bool bPress)
    {
        // Only the press-down half of the press event closes the window.
        if (bPress)
        {
            Base.GetInit().DeleteWindow("Panel-FeastSuitWindow");
        }
    }


    private void Close(GameObject go)
    {
        Base.GetInit().DeleteWindow("Panel-FeastSuitWindow");
    }

    private void ShowDetailWindow(GameObject go)
    {
        // The detail popup is only activated here; it deletes itself when closed.
        Base.GetInit().GetWindow("Panel-FeastSuitDetail").SetActive(true);
    }


    #endregion
}
