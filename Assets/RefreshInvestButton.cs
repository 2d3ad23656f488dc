/*
 * Once a second while enabled, writes the time left until the EActivity_Invest activity's end into
 * m_Label_Time, and clears the label when that activity is absent. A full day or more shows whole
 * days between the two fixed strings, and anything less shows HH:MM:SS.
 */
using UnityEngine;

public class RefreshInvestButton : MonoBehaviour {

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
        ActivityCtx t_ActivityCtx = Singleton<ActivitiesHelper>.InStance().FindActivity(EAcitivityType.EActivity_Invest);

        if(t_ActivityCtx == null)
        {
            m_Label_Time.text = string.Empty;
        }
        else
        {
            System.TimeSpan tsLeft = t_ActivityCtx.end.Subtract(System.DateTime.Now);
            // TotalSeconds is truncated toward zero, and a past end is clamped to 0, which shows
            // as 00:00:00.
            int nLeftSeconds = (int)tsLeft.TotalSeconds;

            if(nLeftSeconds < 0)
                nLeftSeconds = 0;

            string showTime = string.Empty;
            int count = 3600 * 24;  //一天的时间
            //大于1天
            if (nLeftSeconds >= count)
            {
                showTime += "剩余";
                // Whole days are floored, so 200000 seconds shows 2 days, not 2.3.
                showTime += (nLeftSeconds / count).ToString();
                showTime += "天";
            }
            //小于1天 持有一位数和十位数
            else
            {
                // Each step emits one digit: 45296 seconds gives 1 and 2, then 3 and 4, then 5 and
                // 6, that is 12:34:56. Below a day the hours never pass 23, so the first digit is
                // at most 2.
                showTime += nLeftSeconds / 3600 / 10;
                nLeftSeconds = nLeftSeconds % 36000;
                showTime += nLeftSeconds / 3600;
                nLeftSeconds = nLeftSeconds % 3600;
                showTime += ":";
                showTime += nLeftSeconds / 60 / 10;
                nLeftSeconds = nLeftSeconds % 600;
                showTime += nLeftSeconds / 60 / 1;
                nLeftSeconds = nLeftSeconds % 60;
                showTime += ":";
                showTime += nLeftSeconds / 10;
                nLeftSeconds = nLeftSeconds % 10;
                showTime += nLeftSeconds;
            }

            m_Label_Time.text = showTime;
        }
    }
}
