using UnityEngine;

/// <summary>
/// Item activity showcase: title and text from the activity's flag (title, text).
/// </summary>
public class OtherShowing : MonoBehaviour
{
    public UILabel mLabelTitle;
    public UILabel mLabelContent;

    public virtual void SetData(EAcitivityType eType)
    {
        ShowText(eType);
    }

    // 标题与正文;返回拆开的 flag,活动不在时为 null
    protected string[] ShowText(EAcitivityType eType)
    {
        mLabelTitle.text = string.Empty;
        mLabelContent.text = string.Empty;

        ActivityCtx data = Singleton<ActivitiesHelper>.InStance().FindActivity(eType);
        if (data == null)
            return null;

        string[] values = data.flag.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        mLabelTitle.text = values[0];
        mLabelContent.text = values[1];
        return values;
    }
}
