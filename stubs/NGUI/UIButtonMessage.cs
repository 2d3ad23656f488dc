// Stand-in for NGUI's UIButtonMessage: a click sends functionName to the target (the button itself
// when no target is set), as the prefabs wire their buttons.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        GameObject go = target != null ? target : gameObject;
        if (string.IsNullOrEmpty(functionName)) return;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
