/*
 * Lets the player redress the girl in the last outfit saved for the current mission point, or in
 * that point's recorded best outfit. OnEnable enables each button's collider only when its outfit
 * string is non-empty. LastAvt and BestAvt parse the string, filter it through CheckMemoryData,
 * redress the girl and delete this window. The filter drops pieces the player lacks or has
 * inactive, and keeps the player's own eyes, mouth and tattoo.
 */
using UnityEngine;
using System.Collections.Generic;

public class MemoryWindow : MonoBehaviour
{
    public GameObject m_Label_LastAvt;
    public GameObject m_Label_BestAvt;
    public GameObject m_Button_LastAvt;
    public GameObject m_Button_BestAvt;
    void Start()
    {
        m_Label_LastAvt.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50149);
        m_Label_BestAvt.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50150);
    }

    void Update()
    {

    }

    void OnEnable()
    {
        // The saved outfit is keyed by mission point followed by player name, so each player and
        // point has its own entry; LastAvt must build the same key.
        string str = PlayerPrefs.GetString("LastAvt-Mission-" + PlayerHelper.InStance().mPoint + PlayerHelper.InStance().mName);
        if (str.Length == 0)
        {
            m_Button_LastAvt.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Button_LastAvt.GetComponent<BoxCollider>().enabled = true;
        }
        // Toggling the button off and on runs its OnDisable and OnEnable handlers again after the
        // collider change.
        m_Button_LastAvt.SetActive(false);
        m_Button_LastAvt.SetActive(true);
        string strAvt = string.Empty;
        MissionStatus missionStatus = PlayerMissionHelper.InStance().FindMapMissionStatus(PlayerHelper.InStance().mPoint);
        if (missionStatus != null)
        {
            strAvt = missionStatus.avt;
        }
        if (strAvt.Length == 0)
        {
            m_Button_BestAvt.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            m_Button_BestAvt.GetComponent<BoxCollider>().enabled = true;
        }
        m_Button_BestAvt.SetActive(false);
        m_Button_BestAvt.SetActive(true);
    }

    void LastAvt()
    {
        string str = PlayerPrefs.GetString("LastAvt-Mission-" + PlayerHelper.InStance().mPoint + PlayerHelper.InStance().mName);
        AvtData avt = GameData.String_To_AvtData(str);
        AvtData checkAvt = CheckMemoryData(avt);

        // Existing attire is deleted before Reset is sent with the filtered data, and only then is
        // the girl shown.
        Base.GetInit().m_Girl.GetComponent<ClothingManager>().DeleteAttire(true);
        Base.GetInit().m_Girl.SendMessage("Reset", checkAvt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().DeleteWindow("Panel-MemoryWindow");
    }

    void BestAvt()
    {
        string str = string.Empty;
        MissionStatus missionStatus = PlayerMissionHelper.InStance().FindMapMissionStatus(PlayerHelper.InStance().mPoint);
        if (missionStatus != null)
        {
            str = missionStatus.avt;
        }
        AvtData avt = GameData.String_To_AvtData(str);
        AvtData checkAvt = CheckMemoryData(avt);

        Base.GetInit().m_Girl.GetComponent<ClothingManager>().DeleteAttire(true);
        Base.GetInit().m_Girl.SendMessage("Reset", checkAvt, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().DeleteWindow("Panel-MemoryWindow");
    }

    AvtData CheckMemoryData(AvtData inData)
    {
        AvtData avt = new AvtData();

        // The fifteen part IDs are added in a fixed order, which is the order
        // GameData.ConvertToAvtDataFromArray receives them in.
        List<int> list = new List<int>();
        list.Add(inData.nHair_ID);
        list.Add(inData.nOnePieceDress_ID);
        list.Add(inData.nCoat_ID);
        list.Add(inData.nUpDress_ID);
        list.Add(inData.nDownDress_ID);
        list.Add(inData.nStocking_ID);
        list.Add(inData.nShoes_ID);
        list.Add(inData.nDeck_Head_ID);
        list.Add(inData.nDeck_Ear_ID);
        list.Add(inData.nDeck_Neck_ID);
        list.Add(inData.nDeck_Hand_ID);
        list.Add(inData.nDeck_Middle_ID);
        list.Add(inData.nDeck_Leg_ID);
        list.Add(inData.nDeck_Other_ID);
        list.Add(inData.nDeck_Bag_ID);
        // An ID is kept only if an attire instance with that ID exists and its nActiveFlag is
        // nonzero. For example, a hair ID 1203 that is owned and active stays, while a coat ID
        // with no instance becomes 0.
        for (int i = 0; i < list.Count; i++)
        {
            AttireInst attireInst = AttrireDepotHelper.InStance().FindAttireInstByID(list[i]);
            if (attireInst != null)
            {
                if (attireInst.nActiveFlag == 0)
                {
                    list[i] = 0;
                }
            }
            else
            {
                list[i] = 0;
            }
        }
        //前缀
        MissionHelper.MissionTle missionData = MissionHelper.InStance().FindMissionTle(PlayerHelper.InStance().mPoint);
        if (missionData == null) { }
        else
        {
            // The mission's prefix values are appended after the fifteen filtered IDs and are not
            // checked against owned attire.
            for (int i = 0; i < missionData.mPrefix.Length; i++)
            {
                list.Add(missionData.mPrefix[i]);
            }
        }

        avt = GameData.ConvertToAvtDataFromArray(list);
        // Eye, mouth and tattoo are always taken from the player's current face, whatever the
        // stored outfit string held.
        avt.nEye_ID = PlayerHelper.InStance().mEyes;
        avt.nMouth_ID = PlayerHelper.InStance().mMouth;
        avt.nTattoo_ID = PlayerHelper.InStance().mAdorn;

        return avt;
    }

    void Close()
    {
        Base.GetInit().DeleteWindow("Panel-MemoryWindow");
    }
}
