/*
 * Result sharing window for the match. While enabled, it refreshes the gem reward label every
 * second. The share button posts one of two localized messages, and confirming restores the
 * default outfit and closes the outfit screens after a delay.
 */
using UnityEngine;

/// <summary>
/// 决赛分享界面
/// </summary>

public class MatchShare : MonoBehaviour
{
    public UILabel mLabelPrize;
    public GameObject mButtonShare;      //分享按钮
    public GameObject mButtonConfirm;    //确定按钮

    void Start()
    {
        UIEventListener.Get(mButtonShare).onClick = Share;
        UIEventListener.Get(mButtonConfirm).onClick = Confirm;
    }

    void OnEnable()
    {
        // Refreshes immediately and then every second until OnDisable cancels it, so the label
        // follows mShareCount.
        InvokeRepeating("RefreshPrize", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshPrize");
    }

    //刷新奖励显示
    void RefreshPrize()
    {
        string str = string.Empty;
        // Any share count above zero shows the reward as 0 gems; only a count of 0 or below shows
        // 10.
        if (PlayerHelper.InStance().mShareCount > 0)
        {
            str = "0宝石";
        }
        else
        {
            str = "10宝石";
        }
        mLabelPrize.text = str;
    }

    //点击分享
    void Share(GameObject go)
    {
        // The integer Range excludes its upper bound, so nRandom is 0 or 1 with equal odds,
        // picking language pair 50650/50651 or 50652/50653.
        int nRandom = UnityEngine.Random.Range(0, 2);
        if (nRandom == 0)
        {
            ShareManager.GetInit().Share(Singleton<LanguageHelper>.InStance().FindLanguage(50650), Singleton<LanguageHelper>.InStance().FindLanguage(50651), false, "http://www.game-studio.example");
        }
        else
        {
            ShareManager.GetInit().Share(Singleton<LanguageHelper>.InStance().FindLanguage(50652), Singleton<LanguageHelper>.InStance().FindLanguage(50653), false, "http://www.game-studio.example");
        }
    }

    void Confirm(GameObject go)
    {
        SmallLoading.GetInit().Open(5.0f, true);
        Invoke("ToClose", 1.45f);
    }

    void ToClose()
    {
        //恢复默认装扮
        for (int i = 0; i < (int)AttireTle.EAvtPart.AVTMAX; i++)
        {
            // Every avatar part from 0 up to but excluding AVTMAX is set to 0 before the asset
            // bundles are cleared and the beauty panel is reset.
            GameData.ModifyAvtInfo((AttireTle.EAvtPart)i, 0);
        }
        ClothingResManager.GetInit().ClearAllAssetBundle(true);
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SetActive(true);
        Base.GetInit().GetWindow("Panel-Attire-Beauty").SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SetActive(false);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(false);
        Base.GetInit().DeleteWindow("Panel-ChangeClothing");
        Base.GetInit().DeleteWindow("Panel-MatchShare");
        // The loading overlay opened in Confirm is closed last, after all window changes.
        SmallLoading.GetInit().Close(E_CloseType.All);
    }
}
