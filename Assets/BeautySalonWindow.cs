/*
 * Edits the player's face choices in place on PlayerHelper. Tab buttons pick which feature the
 * arrows change. Each change sends the new face to the background girl and relabels all three
 * rows; nothing here saves to the server.
 */
using UnityEngine;

/// <summary>
/// 美容院的选择面板(Panel-Beauty-UI):选眼睛、嘴巴或饰品一栏,逐个换看,女孩(Panel-Beauty-BG)随之变化。
/// 选择记在 PlayerHelper 上,关闭时(BeautyWindow_Close)保存到服务器。
/// </summary>
public class BeautySalonWindow : MonoBehaviour
{
    public UILabel m_Label_Eyes;
    public UILabel m_Label_Mouth;
    public UILabel m_Label_Adorn;

    // 每栏可选的款式数
    const int FACE_STYLE_NUM = 5;

    // 0 眼睛 1 嘴巴 2 饰品
    private int m_nTab = 0;

    void Reset(int nTab)
    {
        m_nTab = nTab;
        Refresh();
    }

    void SelectEyes() { Reset(0); }
    void SelectMouth() { Reset(1); }
    void SelectAdorn() { Reset(2); }

    void NextOne() { Change(1); }
    /// <summary>
    /// Stepping by FACE_STYLE_NUM - 1 under modulo goes back one without going negative: from 0, (0
    /// + 4) % 5 = 4.
    /// </summary>
    void PrevOne() { Change(FACE_STYLE_NUM - 1); }

    void Change(int nStep)
    {
        PlayerHelper player = Singleton<PlayerHelper>.InStance();
        // Any tab value other than 0 or 1 changes the accessory.
        if (m_nTab == 0)
            player.mEyes = (player.mEyes + nStep) % FACE_STYLE_NUM;
        else if (m_nTab == 1)
            player.mMouth = (player.mMouth + nStep) % FACE_STYLE_NUM;
        else
            player.mAdorn = (player.mAdorn + nStep) % FACE_STYLE_NUM;

        // Only the face fields are set, so the girl shown is sent a look with no clothes in this
        // data.
        AvtData data = new AvtData();
        data.nEye_ID = player.mEyes;
        data.nMouth_ID = player.mMouth;
        data.nTattoo_ID = player.mAdorn;
        Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("Reset", data, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-Beauty-BG").SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
        Refresh();
    }

    /// <summary>
    /// The arrow marks the active tab, for example "&gt; 眼睛 3" when tab 0 is selected.
    /// </summary>
    void Refresh()
    {
        PlayerHelper player = Singleton<PlayerHelper>.InStance();
        m_Label_Eyes.text = (m_nTab == 0 ? "> " : "") + "眼睛 " + player.mEyes;
        m_Label_Mouth.text = (m_nTab == 1 ? "> " : "") + "嘴巴 " + player.mMouth;
        m_Label_Adorn.text = (m_nTab == 2 ? "> " : "") + "饰品 " + player.mAdorn;
    }
}
