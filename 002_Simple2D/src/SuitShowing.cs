using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Suit activity showcase: title and text from the activity's flag (title, text, then the suit's
/// costume ids) and the girl in the suit.
/// </summary>
public class SuitShowing : MonoBehaviour
{
    public UILabel mLabelTitle;
    public UILabel mLabelContent;
    public GameObject mGirl;

    public void SetData(EAcitivityType eType)
    {
        mLabelTitle.text = string.Empty;
        mLabelContent.text = string.Empty;

        ActivityCtx data = Singleton<ActivitiesHelper>.InStance().FindActivity(eType);
        if (data == null)
            return;

        string[] values = data.flag.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        mLabelTitle.text = values[0];
        mLabelContent.text = values[1];

        List<int> clothIDArray = new List<int>();
        for (int i = 2; i < values.Length; ++i)
        {
            clothIDArray.Add(int.Parse(values[i]));
        }

        mGirl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        mGirl.SendMessage("Reset", GameData.ConvertToAvtDataFromArray(clothIDArray), SendMessageOptions.DontRequireReceiver);
        mGirl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);
    }
}
