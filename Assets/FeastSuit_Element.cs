/*
 * One exchange row for a clothing reward. SetData resets the row, looks up the attire template for
 * the reward's cloth ID, and shows its name, level marker, icon and a colored cost line. It
 * enables the exchange button only when the reward ID is not in FeastSuitHelper's exchange
 * history. ToExchange sends the exchange request for this row. On success it shows the received
 * item and asks the FeastSuitWindow on mRoot to refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class FeastSuit_Element : MonoBehaviour
{
    public GameObject mRoot;
    public GameObject mIconAttire;
    public UILabel mLabelName;
    public UILabel mLabelCost;
    public UILabel mLabelExchange;
    public GameObject mButtonExchange;

    private FeastContent mData = new FeastContent();
    public List<GameObject> mLvList = new List<GameObject>();

    /// <summary>
    /// Bracketed hex color tags, with m_strEnd closing a colored span. The cost text alternates
    /// normal and blue spans.
    /// </summary>
    private string m_strNormal = "[AC6546]";
    private string m_strBlue = "[3CACA2]";
    private string m_strEnd = "[-]";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetData(FeastContent data)
    {
        mData = data;
        for (int i = 0; i < mLvList.Count; ++i)
        {
            mLvList[i].SetActive(false);
        }

        mIconAttire.GetComponent<UITexture>().mainTexture = null;
        mIconAttire.SetActive(false);
        mLabelName.text = string.Empty;
        mLabelCost.text = string.Empty;
        mLabelExchange.text = "兑换";

        AttireTle attireTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(mData.cloth);
        if (attireTle != null)
        {
            mLabelName.GetComponent<UILabel>().text = string.Format("{0}", attireTle.strName);

            for (int i = 0; i < mLvList.Count; ++i)
            {
                // Level markers are 1-based: with nLv 3 only mLvList[2] shows, and a level outside
                // 1 to Count shows no marker.
                if (i + 1 == attireTle.nLv)
                {
                    mLvList[i].SetActive(true);
                }
                else
                {
                    mLvList[i].SetActive(false);
                }
            }

            mIconAttire.SetActive(true);
            DownloadManager.GetInit().LoadTexture(attireTle.nItemID, (pic) =>
            {
                mIconAttire.GetComponent<UITexture>().mainTexture = pic;
            });

            // The cost material comes from FeastSuitHelper's shared mMaterialID, not from the row,
            // so every row names the same material. Only the amount, mData.cost, differs.
            MaterialTle materialTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(Singleton<FeastSuitHelper>.InStance().mMaterialID);
            if (materialTle != null)
            {
                string content = string.Empty;
                // Builds the material name in the normal color, the cost in blue, then a fixed
                // suffix in the normal color.
                content += m_strNormal;
                content += materialTle.strName;
                content += m_strEnd;
                content += m_strBlue;
                content += mData.cost;
                content += m_strEnd;
                content += m_strNormal;
                content += "个";
                content += m_strEnd;
                mLabelCost.GetComponent<UILabel>().text = content;
            }

            if (Singleton<FeastSuitHelper>.InStance().mExchangeHistory.Contains(mData.id))
            {
                mLabelExchange.text = "已兑换";
                mButtonExchange.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                mLabelExchange.text = "兑换";
                mButtonExchange.GetComponent<BoxCollider>().enabled = true;
            }
        }
        else
        {
            // Without a template the button stays visible but its collider is off, so it cannot be
            // clicked.
            mButtonExchange.GetComponent<BoxCollider>().enabled = false;
        }

        // Deactivating and then reactivating the button makes its components run OnDisable and
        // OnEnable again after the label and collider changes above.
        mButtonExchange.SetActive(false);
        mButtonExchange.SetActive(true);
    }

    void ToExchange()
    {
        // The request carries the row's id. The popup uses the cloth ID returned in the reply, not
        // mData.cloth.
        Singleton<FeastSuitHelper>.InStance().OnAskFeastExchange(mData.id, (JObject resp) =>
        {
            int result = int.Parse(resp["result"].ToString());
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                int cloth = int.Parse(resp["cloth"].ToString());
                ItemDesc itemGet = new ItemDesc();
                itemGet.type = (int)EGameItemType.EITEM_TYPE_ATTIRE;
                itemGet.FillParam(cloth, 1);
                GameData.ShowItemGet(itemGet);

                // The parent window's RefreshUI is called before its RefreshElement.
                mRoot.GetComponent<FeastSuitWindow>().RefreshUI();
                mRoot.GetComponent<FeastSuitWindow>().RefreshElement();
            }
            else
            {
                GameData.ShowNotice(result);
            }
        });
    }
}
