/*
 * Once a second while enabled, shows the time left until the EActivity_MissionGift activity ends,
 * or an empty label when there is no such activity. Exactly 86400 seconds or more shows a day
 * count, and less shows a zero-padded HH:MM:SS.
 */
using UnityEngine;

public class RefreshLevelPrizeButton : MonoBehaviour {

    public UILabel m_Label_Time;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        InvokeRepeating("RefreshUI", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("RefreshUI");
    }

    void RefreshUI()
    {
        ActivityCtx t_Activity = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_MissionGift);

        if(t_Activity == null)
        {
            m_Label_Time.text = string.Empty;
        }
        else
        {
             System.TimeSpan tsLeft = t_Activity.end.Subtract(System.DateTime.Now);
             // The fraction of a second is dropped by the cast, and an ended activity is held at 0
             // seconds.
             int nLeftSeconds = (int)tsLeft.TotalSeconds;
             if(nLeftSeconds < 0)
                 nLeftSeconds = 0;
             string showTime = string.Empty;
             int count = 3600 * 24;  //这个好比是一天的时间
             //大于1天
             if (nLeftSeconds >= count)
             {
                 showTime += "剩余";
                 // Integer division floors the count, so 86400 shows 1 and 172799 still shows 1.
                 showTime += (nLeftSeconds / count).ToString();
                 showTime += "天";
             }
             //小于1天 持有一位数和十位数

             else
             {
                 // Tens and units are emitted separately for hours, minutes and seconds; 3599
                 // seconds gives 0,0 then 5,9 then 5,9, that is 00:59:59.
                 showTime += nLeftSeconds / 3600 / 10;
                 nLeftSeconds = nLeftSeconds % 36000;
                 showTime += nLeftSeconds / 3600 ;
                 nLeftSeconds = nLeftSeconds % 3600;
                 showTime += ":";
                 showTime += nLeftSeconds / 60 / 10;
                 nLeftSeconds = nLeftSeconds % 600;
                 showTime += nLeftSeconds / 60 / 1;
                 nLeftSeconds = nLeftSeconds % 60;
                 showTime += ":";
                 showTime += nLeftSeconds /10;
                 nLeftSeconds = nLeftSeconds % 10;
                 showTime += nLeftSeconds;
             }
             m_Label_Time.text = showTime;
        }
    }
}
