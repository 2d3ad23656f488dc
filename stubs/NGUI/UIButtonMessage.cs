// Stand-in for NGUI's UIButtonMessage: a click sends functionName to the target (the button itself
// when no target is set), as the prefabs wire their buttons.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public bool includeChildren;

    void OnClick()
    {
        GameObject go = target != null ? target : gameObject;
        if (string.IsNullOrEmpty(functionName)) return;
        if (includeChildren) go.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
