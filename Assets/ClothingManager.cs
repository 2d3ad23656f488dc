/*
 * Shows a girl as text labels: one label per clothing part, holding the name of the worn item, and
 * one face label. The Data property decides where the look lives: the player's girl (Base.m_Girl)
 * reads and writes GameData.m_Avt, and any other girl keeps her own copy. Refresh reruns every
 * frame, so changes made elsewhere to GameData.m_Avt appear without a message. The show flags only
 * hide labels; the look itself stays.
 */
using UnityEngine;

/// <summary>
/// 女孩形象:穿上一套 AvtData,每个部位一件。Base.m_Girl 上的是玩家自己的女孩,她穿的就是 GameData.m_Avt
/// (试衣间、美容院对它的修改随即显示);PK、评选背景和试穿窗口上的只显示别人的形象。
/// 美术缺省,每个部位以一个标签显示所穿时装的名字。
/// </summary>
public class ClothingManager : MonoBehaviour
{
    public UILabel m_Label_Name;
    public UILabel m_Label_BG;

    private AvtData m_Data = new AvtData();
    private bool m_bShowGirl = true;
    private bool m_bShowFace = true;
    private UILabel[] m_PartLabels;
    private UILabel m_FaceLabel;

    void Awake()
    {
        // The array has AVTMAX slots, but the loop starts at OVERCOAT, so the HAIRBACK slot stays
        // null and Refresh skips it.
        m_PartLabels = new UILabel[(int)AttireTle.EAvtPart.AVTMAX];
        for (int i = (int)AttireTle.EAvtPart.OVERCOAT; i < (int)AttireTle.EAvtPart.AVTMAX; i++)
            m_PartLabels[i] = NewLabel(((AttireTle.EAvtPart)i).ToString());
        m_FaceLabel = NewLabel("FACE");
        Refresh();
    }

    UILabel NewLabel(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = transform;
        return go.AddComponent<UILabel>();
    }

    bool IsPlayerGirl()
    {
        // Before Base's Awake sets pInit, this is false and the girl uses her local copy.
        return Base.GetInit() != null && Base.GetInit().m_Girl == gameObject;
    }

    AvtData Data
    {
        get { return IsPlayerGirl() ? GameData.m_Avt : m_Data; }
        set { if (IsPlayerGirl()) GameData.m_Avt = value; else m_Data = value; }
    }

    void Update()
    {
        Refresh();
    }

    // 穿上一套形象(玩家的女孩同时记为当前形象)
    void Reset(AvtData data)
    {
        Data = data;
        Refresh();
    }

    // 穿上一件,换下同部位的
    void SetAttireID(int nID)
    {
        AvtData data = Data;
        // The part comes from the id, for example 5003 / 1000 = 5 (HAIRFRONT); the copy is written
        // back through Data so that the player's girl updates GameData.m_Avt.
        GameData.SetAvtPart(ref data, (AttireTle.EAvtPart)(nID / 1000), nID);
        Data = data;
        Refresh();
    }

    // 脱掉全部时装,脸部保留
    public void DeleteAttire(bool bAll)
    {
        // A fresh look with only the eye, mouth and accessory indexes copied clears every part.
        AvtData face = new AvtData();
        face.nEye_ID = Data.nEye_ID;
        face.nMouth_ID = Data.nMouth_ID;
        face.nTattoo_ID = Data.nTattoo_ID;
        Data = face;
        Refresh();
    }

    public void HideAll()
    {
        m_bShowGirl = false;
        Refresh();
    }

    void ShowGirl()
    {
        m_bShowGirl = true;
        Refresh();
    }

    // 评委界面:两位参赛者同时出现,不播入场动画(美术缺省,与 ShowGirl 相同)
    public void ShowGirlNoAnimation()
    {
        m_bShowGirl = true;
        Refresh();
    }

    public void HideGirl()
    {
        m_bShowGirl = false;
        Refresh();
    }

    void ShowFaceDetail(bool bShow)
    {
        m_bShowFace = bShow;
        Refresh();
    }

    void SetName(string strName)
    {
        m_Label_Name.text = strName;
    }

    void Change_BG(int nResID)
    {
        m_Label_BG.text = "room-" + nResID;
    }

    void Change_BG_1v1_Play()
    {
        m_Label_BG.text = "1v1-play";
    }

    void Change_BG_1v1_Result()
    {
        m_Label_BG.text = "1v1-result";
    }

    void Change_BG_MissionScore()
    {
        m_Label_BG.text = "mission-score";
    }

    void ToLeft()
    {
        MoveTo(-0.3f);
    }

    void ToCenter()
    {
        MoveTo(0.0f);
    }

    void MoveToScorePos()
    {
        MoveTo(0.3f);
    }

    void MoveTo(float x)
    {
        Vector3 pos = transform.position;
        pos.x = x;
        transform.position = pos;
    }

    void Refresh()
    {
        // Guards Refresh calls made before Awake has built the labels.
        if (m_PartLabels == null)
            return;
        AvtData data = Data;
        for (int i = 0; i < m_PartLabels.Length; i++)
        {
            if (m_PartLabels[i] == null)
                continue;
            AttireTle tle = Singleton<AttireTleHelper>.InStance().FindAttireTle(GameData.GetAvtPart(data, (AttireTle.EAvtPart)i));
            // A part whose id has no table row gets an empty, hidden label.
            m_PartLabels[i].text = tle == null ? string.Empty : tle.strName;
            m_PartLabels[i].gameObject.SetActive(m_bShowGirl && tle != null);
        }
        m_FaceLabel.text = string.Format("眼睛{0} 嘴巴{1} 饰品{2}", data.nEye_ID, data.nMouth_ID, data.nTattoo_ID);
        m_FaceLabel.gameObject.SetActive(m_bShowGirl && m_bShowFace);
    }
}
