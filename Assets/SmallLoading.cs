using UnityEngine;

/// <summary>
/// The small loading shown while the game waits; with autoClose it closes itself after the given seconds.
/// </summary>
public class SmallLoading : MonoBehaviour
{
    public static SmallLoading GetInit()
    {
        return Base.GetInit().GetWindow("Panel-SmallLoading").GetComponent<SmallLoading>();
    }

    public void Open(float time, bool autoClose)
    {
        gameObject.SetActive(true);
        CancelInvoke();
        if (autoClose)
            Invoke("Close", time);
    }

    public void Close()
    {
        Close(E_CloseType.Small);
    }

    public void Close(E_CloseType type)
    {
        CancelInvoke();
        gameObject.SetActive(false);
    }
}
