using UnityEngine;

public class ActivitiesInfo : MonoBehaviour 
{
    public int ActivitiesID;

    /// <summary>
    /// Bubbles ActivitiesID up the parent chain as OpenWindow.
    /// </summary>
    void OnClick()
    {
        SendMessageUpwards("OpenWindow", ActivitiesID, SendMessageOptions.DontRequireReceiver);
    }
}
