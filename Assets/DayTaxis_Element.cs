/*
 * One row of the daily ranking list: the window sets its rank once with SetIndex and its entry
 * with SetData, and a click on its background hands the entry to the DayTaxisWindow on mRoot.
 */
using UnityEngine;

public class DayTaxis_Element : MonoBehaviour
{
    public GameObject mSelectSign;

    public GameObject mSign_1st;

    public GameObject mSign_2nd;

    public GameObject mSign_3rd;

    public GameObject mSign_4;


    public GameObject mRoot;

    public GameObject mBG;

    /// <summary>
    /// 1-based rank; SetData reads it into the label, so SetIndex must run first or the label shows
    /// No.0.
    /// </summary>
    private int mIndex;

    // 排行榜上的玩家昵称
    public UILabel mLabelName;

    private TaxisData mData = new TaxisData();

    private void Start()
    {
        UIEventListener.Get(mBG).onClick = SelectOne;
    }

    /// <summary>
    /// Replaces the row's entry; the select sign is not updated here but by RefreshSelectSign.
    /// </summary>
    public void SetData(TaxisData data)
    {
        mData = data;

        mLabelName.text = string.Format("No.{0} {1}", mIndex, mData.strName);
    }

    public void SetIndex(int nIndex)
    {
        mIndex = nIndex;
        mSign_1st.SetActive(false);
        mSign_2nd.SetActive(false);
        mSign_3rd.SetActive(false);
        mSign_4.SetActive(false);

        // 排名级别不同的不同背景
        switch (nIndex)
        { 
            case 1:
                mSign_1st.SetActive(true);
                break;
            case 2:
                mSign_2nd.SetActive(true);
                break;
            case 3:
                mSign_3rd.SetActive(true);
                break;
            // Every rank from 4 upward shares mSign_4.
            default:
                mSign_4.SetActive(true);
                break;
        }
    }

    private void SelectOne(GameObject go)
    {
        mRoot.GetComponent<DayTaxisWindow>().SelectOne(mData);
    }

    /// <summary>
    /// Shows the sign only when this row's uid equals the given one.
    /// </summary>
    public void RefreshSelectSign(string uid)
    {
        if (string.Compare(mData.strUid, uid) == 0)
        {
            mSelectSign.SetActive(true);
        }
        else
        {
            mSelectSign.SetActive(false);
        }
    }
}
