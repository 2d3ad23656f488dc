/*
 * Shows the girl's map-point UI. Reset faces her right, hides the normal and map-switch objects,
 * and then shows whichever one fits the current map point.
 */
using UnityEngine;

public class Girl_Status : MonoBehaviour
{
    public GameObject m_Normal_Obj;
    public GameObject m_Switch_Last_Obj;
    public GameObject m_Switch_Next_Obj;
    public GameObject m_Left_Obj;
    public GameObject m_Right_Obj;

    void Reset()
    {
        Girl_Right();
        Hide_Girl_UI();
        Show_Girl_UI();
    }
    void Girl_Left()
    {
        m_Left_Obj.SetActive(true);
        m_Right_Obj.SetActive(false);
    }
    void Girl_Right()
    {
        m_Left_Obj.SetActive(false);
        m_Right_Obj.SetActive(true);
    }
	void Show_Girl_UI ()
    {
        // If no point is found for GameData.m_nCurPoint, all three objects stay hidden.
        MissionPoint point = MapHelper.InStance().FindMapMissionPoint(GameData.m_nCurPoint);
        if (point != null)
        {
            // A mission ID of 0 marks a map-switch point. A target map above the current one shows
            // the next-map object, a target below it shows the last-map object, and the same map
            // shows nothing.
            if (point.nMissionID == 0)
            {
                if (point.nToWhere == point.nMap)
                {
                    return;
                }
                if (point.nToWhere > point.nMap)
                {
                    m_Switch_Next_Obj.SetActive(true);
                }
                else if (point.nToWhere < point.nMap)
                {
                    m_Switch_Last_Obj.SetActive(true);
                }
            }
            else
            {
                
                m_Normal_Obj.SetActive(true);
                m_Normal_Obj.BroadcastMessage("RefreshNewbie", SendMessageOptions.DontRequireReceiver);
            }
        }
	}
    void Hide_Girl_UI()
    {
        m_Normal_Obj.SetActive(false);
        m_Switch_Last_Obj.SetActive(false);
        m_Switch_Next_Obj.SetActive(false);
    }
}
