using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Suit activity showcase: title and text from the activity's flag (title, text, then the suit's
/// costume ids) and the girl in the suit.
/// </summary>
public class SuitShowing : OtherShowing
{
    public GameObject mGirl;

    public override void SetData(EAcitivityType eType)
    {
        string[] values = ShowText(eType);
        if (values == null)
            return;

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
