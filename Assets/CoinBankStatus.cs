/*
 * Each time it is enabled, shows the sign object if any coin bank prize flag is zero. It hides the
 * sign only when every flag is nonzero or the flag array is empty.
 */
using UnityEngine;

public class CoinBankStatus : MonoBehaviour
{
    public GameObject m_Sign_Obj;

    void OnEnable()
    {
        bool all_ok = true;

        for ( int i = 0; i < Singleton<CoilBankHelper>.InStance().mGetPrizeFlag.Length; ++i )
        {
            if ( Singleton<CoilBankHelper>.InStance().mGetPrizeFlag[ i ] == 0 )
            {
                all_ok = false;
                break;
            }
        }

        if ( all_ok )
        {
            m_Sign_Obj.SetActive( false );
        }
        else
        {
            m_Sign_Obj.SetActive( true );
        }
    }
}
