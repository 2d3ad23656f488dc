using UnityEngine;

/// <summary>
/// What the confirm window shows, and the message its OK sends back to the object that opened it.
/// </summary>
public class ConfirmInfo
{
    public GameObject srcObj;
    public string strText;
    public string strFunction;
}
