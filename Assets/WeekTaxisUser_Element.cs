/*
 * One row of a player ranking. It holds a TaxisData, forwards background clicks to the
 * WeekTaxisWindow on mRoot, shows a selection mark when its uid matches, and shows the rank with a
 * badge.
 */
using UnityEngine;

public class WeekTaxisUser_Element : MonoBehaviour {
    public  GameObject  mSelectSign;
    public  GameObject  mRoot;
    public  UILabel     mLabelIndex;

    public  GameObject  mSign_1st;
    public  GameObject  mSign_2nd;
    public  GameObject  mSign_3rd;
    public  GameObject  mSign_4;

    public GameObject   mBG;

    private TaxisData   mData = default(TaxisData);

	void Start ()
    {
        UIEventListener.Get(mBG).onClick = SelectOne;
	}

    public void SetData(TaxisData data)
    {
        mData = data;
    }

    void SelectOne(GameObject go)
    {
        mRoot.GetComponent<WeekTaxisWindow>().SelectOne(mData);
    }

    public void RefreshSelectSign(string uid)
    {
        // string.Compare is culture-sensitive and case-sensitive; a result of 0 means the two uids
        // are equal.
        if (string.Compare(mData.strUid, uid) == 0)
        {
            mSelectSign.SetActive(true);
        }
        else
        {
            mSelectSign.SetActive(false);
        }
    }

    public void SetIndex(int nIndex)
    {
        mLabelIndex.text = string.Format("No.{0}", nIndex);

        mSign_1st.SetActive(false);
        mSign_2nd.SetActive(false);
        mSign_3rd.SetActive(false);
        mSign_4.SetActive(false);
        // Ranks 1 to 3 get their own badge. Every other value, including 0 or negatives, gets
        // mSign_4.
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
            default:
                mSign_4.SetActive(true);
                break;
        }
    }
}
