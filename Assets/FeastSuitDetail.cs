/*
 * Detail popup for the feast suit event. On each enable it looks up the event's material and
 * builds a fixed description around its quoted name. Pressing the background plays the end
 * animation and deletes the window half a second later.
 */
using UnityEngine;

public class FeastSuitDetail : MonoBehaviour
{
    public UILabel mLabelTitle;

    public UILabel mLabelContent;

    public GameObject mScaleObj;

    public GameObject mBG;


    void Start()
    {
        UIEventListener.Get(mBG).onPress = Close;
    }

    void Update()
    { 
    }

    private void OnEnable()
    { 
        mLabelTitle.text = "活动详情";
        mLabelContent.text = string.Empty;

        MaterialTle desc = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(Singleton<FeastSuitHelper>.InStance().mMaterialID);
        // With no material entry the content label stays empty and only the title shows.
        if (desc == null)
        {
            return;
        }

        string strMaterial = string.Format("“{0}”", desc.strName);

        string descContent = string.Empty;
        descContent += strMaterial + "是用来兑换星座套装所需收集的材料，可以通过做任务获得，获得条件只需要达成C级评价及以上即可。\n";
        descContent += "        " + strMaterial + "的每日获得数量上限为各30个。\n";
        descContent += "        小伙伴们加油刷哦~偷偷告诉你们一声，“梦幻美团”活动说不定会看到你们想要的东西~";

        mLabelContent.text = descContent;
    
    }

    private void Close(GameObject go, bool bPress)
    {
        if(bPress)
        { 
            mScaleObj.GetComponent<Animator>().Play("end");
            // The 0.5 s delay lets the end animation play before the window is deleted.
            Invoke("ToDelete", 0.5f);
        }


    }

    private void ToDelete()
    {
        Base.GetInit().DeleteWindow("Panel-FeastSuitDetail");
    }


}
