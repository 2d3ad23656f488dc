/*
 * One row of an attire ranking. SetData fills the name, icon and level marker from the AttireTle
 * entry for an ID, SetIndex writes the rank, and clicking the background opens the buy panel for
 * that item.
 */
using UnityEngine;

public class WeekTaxisAttire_Element : MonoBehaviour {
    public  UILabel      mLabelIndex;
    public  UITexture    mIconObj;
    public  UILabel      mLabelName;
    public  GameObject   mBG;
    private AttireTle    mData = new AttireTle();

    public  System.Collections.Generic.List<UnityEngine.GameObject> mLvList = new System.Collections.Generic.List<UnityEngine.GameObject>();

	void Start ()
    {
        UIEventListener.Get(mBG).onClick = SelectOne;
	}

	void Update () 
    {
	}

    public void SetData(int nID)
    {
        mIconObj.mainTexture = null;
        mLabelName.text = string.Empty;

        // Everything is cleared first, so an ID with no table entry leaves a blank row.
        for (int i = 0; i < mLvList.Count; ++i)
        {
            mLvList[i].SetActive(false);
        }

        mData = Singleton<AttireTleHelper>.InStance().FindAttireTle(nID);

        if (mData == null)
        {
            return;
        }

        mLabelName.text = mData.strName;

        DownloadManager.GetInit().LoadTexture(mData.nItemID, delegate(Texture pic)
        {
            // The texture arrives through a callback. Half a second later the icon object is
            // toggled off and on so it redraws.
            mIconObj.mainTexture = pic;

            // 刷新Icon
            Invoke("DelayRefreshIcon", 0.5f);
        });

        for (int i = 0; i < mLvList.Count; ++i)
        {
            // Marker i stands for level i+1: nLv 3 lights only mLvList[2]. A level outside
            // 1..Count lights none.
            if (i+1 == mData.nLv)
            {
                mLvList[i].SetActive(true);
            }
            else
            {
                mLvList[i].SetActive(false);
            }
        }
    }

    void DelayRefreshIcon()
    {
        mIconObj.gameObject.SetActive(false);
        mIconObj.gameObject.SetActive(true);
    }

    void SelectOne(GameObject go)
    {
        Base.GetInit().GetWindow("Panel-AttireInfo_Buy").SetActive(true);
        Base.GetInit().GetWindow("Panel-AttireInfo_Buy").GetComponent<AttireInfo_Buy>().Open(mData.nItemID);
    }

    public void SetIndex(int nIndex)
    {
        mLabelIndex.text = nIndex.ToString();
    }
}
