/*
 * Click handlers for the beauty salon UI that swap between the clothing view and the beauty
 * panels. BeautyWindow_Open hides the girl model and clothing panel, then shows the beauty
 * background and UI panels, seeded with the player's current eye, mouth and tattoo ids.
 * BeautyWindow_Close reverses that swap and sends the chosen ids through BeautySalonHelper.
 * GameData.m_Avt is updated only if the callback reports E_EACT_SUCCEED. LockTip reshows the
 * achievement tip window with localized text.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class BeautyWindow_Close : MonoBehaviour
{
       static Action<JObject> jf;

 	void OnClick()
 	{
        Base.GetInit().GetWindow("Panel-Beauty-BG").SetActive(false);
        Base.GetInit().GetWindow("Panel-Beauty-UI").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-Beauty-BG");
        Base.GetInit().DeleteWindow("Panel-Beauty-UI");
        // These objects must be active before the SendMessage calls below, because Unity sends no
        // message to inactive objects.
        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("BackingOut", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowFaceDetail", true, SendMessageOptions.DontRequireReceiver);
        // The lambda reads PlayerHelper's mEyes, mMouth and mAdorn again when it runs, so the
        // stored values are the ones current when the response arrives.
        Singleton<BeautySalonHelper>.InStance().OnAskChangeAvt(Singleton<PlayerHelper>.InStance().mEyes
            , Singleton<PlayerHelper>.InStance().mMouth
            , Singleton<PlayerHelper>.InStance().mAdorn, delegate(JObject resp)
            {
                int result = (int)resp["result"];
                if (result == (int)E_EACT.E_EACT_SUCCEED)
                {
                    GameData.m_Avt.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
                    GameData.m_Avt.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
                    GameData.m_Avt.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;
                }
                else
                {
                    GameData.ShowNotice(result);
                }
            }
        );
 	}
}

public class BeautyWindow_Open : MonoBehaviour
{
	void OnClick()
	{
        GameObject.FindWithTag("UI").GetComponent<Base>().m_Girl.SetActive(false);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);

        // Every clothing and decoration slot is zeroed, so the beauty preview carries only the
        // face parts copied from PlayerHelper below.
        AvtData data = new AvtData();
        data.nHair_ID = 0;
        data.nCoat_ID = 0;
        data.nUpDress_ID = 0;
        data.nDownDress_ID = 0;
        data.nOnePieceDress_ID = 0;
        data.nStocking_ID = 0;
        data.nShoes_ID = 0;
        data.nDeck_Head_ID = 0;
        data.nDeck_Ear_ID = 0;
        data.nDeck_Neck_ID = 0;
        data.nDeck_Hand_ID = 0;
        data.nDeck_Middle_ID = 0;
        data.nDeck_Leg_ID = 0;
        data.nDeck_Other_ID = 0;
        data.nDeck_Bag_ID = 0;

        data.nEye_ID = Singleton<PlayerHelper>.InStance().mEyes;
        data.nMouth_ID = Singleton<PlayerHelper>.InStance().mMouth;
        data.nTattoo_ID = Singleton<PlayerHelper>.InStance().mAdorn;

        // Each panel is activated before its messages are sent; DontRequireReceiver keeps a
        // missing handler from logging an error.
        Base.GetInit().GetWindow("Panel-Beauty-BG").SetActive(true);
        Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-Beauty-UI").SetActive(true);
        Base.GetInit().GetWindow("Panel-Beauty-UI").SendMessage("Reset", 0, SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-Cover-ToBeauty").SendMessage("Cover_Next", SendMessageOptions.DontRequireReceiver);
	}
}

public class LockTip : MonoBehaviour
{
 	void OnClick()
 	{
        Base.GetInit().GetWindow("Panel-AchieveTipWindow").SetActive(false);
        // Turning the window off and back on makes Unity run its OnDisable and OnEnable again,
        // even if it was already showing, before Reset hands it the looked-up text.
        Base.GetInit().GetWindow("Panel-AchieveTipWindow").SetActive(true);
        string tipstr = Singleton<LanguageHelper>.InStance().FindLanguage(50045);
        Base.GetInit().GetWindow("Panel-AchieveTipWindow").SendMessage("Reset", tipstr, SendMessageOptions.DontRequireReceiver);
 	}
}
