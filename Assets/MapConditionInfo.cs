/*
 * On Start, looks up the player's current map and writes its unlock condition into the info label,
 * or clears the label when that map is not found.
 */
using UnityEngine;

public class MapConditionInfo : MonoBehaviour
{
    public GameObject m_Label_Info;

	void Start ()
    {
        ShowMapInfo();
	}
	
	void Update ()
    {
	
	}

    //当前地图，解锁条件提示
    void ShowMapInfo()
    {
        // The map comes from PlayerHelper's nMap, so the hint follows whichever map the player is
        // on when the component starts.
        MissionMap missionMap = MapHelper.InStance().FindMissionMap(PlayerHelper.InStance().nMap);
        if (missionMap == null)
        {
            m_Label_Info.GetComponent<UILabel>().text = string.Empty;
            return;
        }
        string str = string.Empty;
        // Conditions 1 to 4 use the A, S, SS and SSS rating counts, and 5 counts collected
        // clothes, each with nPassVal as the count. Any other value gives the fixed hint.
        switch (missionMap.nPassCondition)
        {
            case 1:
                str += "领取条件：解锁下一关地图，需要达成";
                // For nPassCondition 2 and nPassVal 10, the hint names 10 as the required count of
                // S ratings.
                str += string.Format("{0}", missionMap.nPassVal);
                str += "个A评价";
                break;
            case 2:
                str += "领取条件：解锁下一关地图，需要达成";
                str += string.Format("{0}", missionMap.nPassVal);
                str += "个S评价";
                break;
            case 3:
                str += "领取条件：解锁下一关地图，需要达成";
                str += string.Format("{0}", missionMap.nPassVal);
                str += "个SS评价";
                break;
            case 4:
                str += "领取条件：解锁下一关地图，需要达成";
                str += string.Format("{0}", missionMap.nPassVal);
                str += "个SSS评价";
                break;
            case 5:
                str += "领取条件：解锁下一关地图，需要收集";
                str += string.Format("{0}", missionMap.nPassVal);
                str += "件衣服";
                break;
            default:
                // The default case assigns rather than appends, so this hint carries no count.
                str = "解锁下一关地图，并达成当前地图关卡全部为S评价。";
                break;
        }
        m_Label_Info.GetComponent<UILabel>().text = str;
    }
}
