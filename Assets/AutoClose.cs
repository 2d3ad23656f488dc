/*
 * Deactivates its object 4 seconds after the last Reset message, checked every frame.
 */
using UnityEngine;

public class AutoClose : MonoBehaviour
{

    float m_ftStartTime = 0f;


    // Update is called once per frame

    void Update()
    {
        // The start time begins at 0, so without Reset the object turns off once game time passes
        // 4 seconds.
        if( m_ftStartTime + 4.0f < Time.time )
        {
            gameObject.SetActive( false );
        }
    }

    void Reset(){
        m_ftStartTime = Time.time;
    }
}
