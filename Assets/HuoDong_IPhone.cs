/*
 * Turns its own game object off every time it is enabled, whatever the current platform name.
 */
using UnityEngine;

public class HuoDong_IPhone : MonoBehaviour
{
    void OnEnable()
    {
        if ( "360" == ServerInfo.GetInit().CurPlatformName )
        {

        }
        else
        {
            this.gameObject.SetActive( false );
        }

        this.gameObject.SetActive( false );
    }
}
