using UnityEngine;

/// <summary>
/// The stage button on the world map: opens the dress-up room in mission mode for the stage the player
/// stands on, the way free dress-up opens it in free mode. Leaving the room returns to the map.
/// </summary>
public class MissionEntry : MonoBehaviour
{
    void OnClick()
    {
        Base.GetInit().GetWindow("Panel-WorldMapWindow").SetActive(false);
        Base.GetInit().SendMessage("DeleteLevel", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().m_Girl.SetActive(true);
        Base.GetInit().m_Girl.SendMessage("HideAll", SendMessageOptions.DontRequireReceiver);
        Base.GetInit().m_Girl.SendMessage("ShowGirl", SendMessageOptions.DontRequireReceiver);

        Base.GetInit().GetWindow("Panel-ChangeClothing").SetActive(true);
        Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("Reset", EUI_Type.MissionChange, SendMessageOptions.DontRequireReceiver);
    }
}
