/*
 * Settings window with sound and light toggles, stored in PlayerPrefs under SoundKey and LightKey,
 * where 0 means on and 1 means off. Start fills the labels from language entries, and OnEnable
 * redraws the on and off markers from the stored values. Each toggle flips its stored value,
 * applies it, saves, and redraws.
 */
using UnityEngine;

public class GameConfigWindow : MonoBehaviour
{
    public GameObject m_Label_Title;
    public GameObject m_Label_Sound;
    public GameObject m_Label_Sound_On;
    public GameObject m_Label_Sound_Off;
    public GameObject m_Obj_Sound_On;
    public GameObject m_Obj_Sound_Off;

    public GameObject m_Label_Light;
    public GameObject m_Label_Light_On;
    public GameObject m_Label_Light_Off;
    public GameObject m_Obj_Light_On;
    public GameObject m_Obj_Light_Off;

    // Use this for initialization
    void Start()
    {
        // Label texts come from LanguageHelper by numeric entry and are set only once, in Start,
        // so later enables do not reload them.
        m_Label_Title.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50101);
        m_Label_Sound.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50102);
        m_Label_Sound_On.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50103);
        m_Label_Sound_Off.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50104);
        m_Label_Light.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50105);
        m_Label_Light_On.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50106);
        m_Label_Light_Off.GetComponent<UILabel>().text = Singleton<LanguageHelper>.InStance().FindLanguage(50107);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        RefreshUI();
    }

    void RefreshUI()
    {
        m_Obj_Sound_On.SetActive( false );
        m_Obj_Sound_Off.SetActive( false );

        // GetInt returns 0 for a missing key, so a device with nothing stored shows sound as on. A
        // stored value other than 0 or 1 shows neither marker.
        int nSoundFlag = PlayerPrefs.GetInt( "SoundKey" );
        if ( nSoundFlag == 0 )
        {
            m_Obj_Sound_On.SetActive( true );
        }
        else if ( nSoundFlag == 1 )
        {
            m_Obj_Sound_Off.SetActive( true );
        }

        m_Obj_Light_On.SetActive( false );
        m_Obj_Light_Off.SetActive( false );

        int nLightFlag = PlayerPrefs.GetInt( "LightKey" );
        if ( nLightFlag == 0 )
        {
            m_Obj_Light_On.SetActive( true );
        }
        else if ( nLightFlag == 1 )
        {
            m_Obj_Light_Off.SetActive( true );
        }
    }

    void Sound_On_Off()
    {
        // Flipping 0 to 1 mutes by setting AudioListener.volume to 0, and 1 to 0 restores volume
        // 1. Any other value is saved back unchanged, with no change to the volume.
        int nSoundFlag = PlayerPrefs.GetInt( "SoundKey" );
        if ( nSoundFlag == 0 )
        {
            nSoundFlag = 1;
            AudioListener.volume = 0;
        }
        else if ( nSoundFlag == 1 )
        {
            nSoundFlag = 0;
            AudioListener.volume = 1;
        }
        PlayerPrefs.SetInt( "SoundKey", nSoundFlag );
        PlayerPrefs.Save();

        RefreshUI();
    }

    /// <summary>
    /// Turning light off calls OffSystemSet, and turning it on calls OnSystemSet, on the
    /// GameSystemSettings component of the object tagged GameData. If no such object exists, the
    /// flag still flips and is saved.
    /// </summary>
    public void Light_On_Off()
    {
        int nLightFlag = PlayerPrefs.GetInt( "LightKey" );
        if ( nLightFlag == 0 )
        {
            nLightFlag = 1;

            GameObject gameData = GameObject.FindWithTag( "GameData" );
            if ( null != gameData )
            {
                gameData.GetComponent<GameSystemSettings>().OffSystemSet();
            }
        }
        else if ( nLightFlag == 1 )
        {
            nLightFlag = 0;

            GameObject gameData = GameObject.FindWithTag( "GameData" );
            if ( null != gameData )
            {
                gameData.GetComponent<GameSystemSettings>().OnSystemSet();
            }
        }
        PlayerPrefs.SetInt( "LightKey", nLightFlag );
        PlayerPrefs.Save();

        RefreshUI();
    }

    void Close()
    {
        Base.GetInit().GetWindow( "Panel-GameConfigWindow" ).SetActive( false );
        Base.GetInit().DeleteWindow( "Panel-GameConfigWindow" );
    }
}
