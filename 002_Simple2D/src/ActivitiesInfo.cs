using UnityEngine;

public class ActivitiesInfo : MonoBehaviour 
{
    public int ActivitiesID;

    /// <summary>
    /// Bubbles ActivitiesID up the parent chain as OpenWindow. Nothing happens if no ancestor
    /// handles it.
    /// </summary>
    void OnClick()
    {
        SendMessageUpwards("OpenWindow", ActivitiesID, SendMessageOptions.DontRequireReceiver);
    }
}
