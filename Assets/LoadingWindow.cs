/*
 * Reset draws a new tip on each call and shows the given number as a percent, e.g. 40 as "40%".
 */
using UnityEngine;

/// <summary>
/// 换人时盖住画面的加载窗:一条小贴士与加载进度,由打开它的界面关闭。
/// </summary>
public class LoadingWindow : MonoBehaviour
{
    public UILabel m_Label_Tip;
    public UILabel m_Label_Progress;

    public void Reset(int nProgress)
    {
        m_Label_Tip.text = TipsManager.GetInit().GetTip();
        m_Label_Progress.text = string.Format("{0}%", nProgress);
    }
}
