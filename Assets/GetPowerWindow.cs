/*
 * Daily power claim window. OnEnable hides the claim button and asks DailyPowerHelper for the
 * daily power state. The button shows only when the reply succeeds with active 1 and prize 1.
 * GetPrize requests the power, shows the gain as a received item, and hides the button.
 */
using UnityEngine;

using Newtonsoft.Json.Linq;

public class GetPowerWindow : MonoBehaviour
{
    public GameObject m_Button_Get;
    public GameObject m_Label_Get;

    // Use this for initialization
    void Start()
    {
        m_Label_Get.GetComponent<UILabel>().text = "任性领取";
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // The button stays hidden until a reply arrives, so a failed request or any other active
        // or prize value leaves it hidden.
        m_Button_Get.SetActive( false );

        Singleton<DailyPowerHelper>.InStance().OnAskDailyPowerInfo( ( JObject resp ) =>
        {
            int result = (int)resp[ "result" ];
            if ( result == (int)E_EACT.E_EACT_SUCCEED )
            {
                int active = (int)resp["active"];
                int prize = (int)resp["prize"];

                if ( active == 0 )
                {
                    m_Button_Get.SetActive( false );
                }
                else if ( active == 1 )
                {
                    if ( prize == 0 )
                    {
                        m_Button_Get.SetActive( false );
                    }
                    else if ( prize == 1 )
                    {
                        m_Button_Get.SetActive( true );
                    }
                }
            }
        } );
    }

    void GetPrize()
    {
        // Power is read before the request so the gain is the new total minus this value. For
        // example, 40 before and 100 after shows 60. A gain of zero or less shows no popup.
        int nOldPower = Singleton<PlayerHelper>.InStance().GetPower();

        Singleton<DailyPowerHelper>.InStance().OnAskGetDailyPower( ( JObject resp ) =>
        {
            int result = (int)resp[ "result" ];
            if ( result == (int)E_EACT.E_EACT_SUCCEED )
            {
                int nNewPower = (int)resp["power"];
                int nAddPower = nNewPower - nOldPower;

                if ( nAddPower > 0 )
                {
                    ItemDesc itemGet = new ItemDesc();
                    itemGet.type = (int)EGameItemType.EITEM_TYPE_POWER;
                    itemGet.FillParam( nAddPower, 0 );
                    GameData.ShowItemGet( itemGet );
                }

                // Hidden after any successful reply, whether or not power was gained.
                m_Button_Get.SetActive( false );
            }
            else
            {
                GameData.ShowNotice( result );
            }
        } );
    }
}
