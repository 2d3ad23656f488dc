/*
 * Applies saved settings at start: a stored 1 under SoundKey mutes the audio listener, and a
 * stored 1 under LightKey switches the flare object off and sets the UI camera's culling mask.
 * OnSystemSet and OffSystemSet toggle the flare object and the mask together.
 */
using UnityEngine;

public class GameSystemSettings : MonoBehaviour {
	
	public GameObject ProFlareSetupMain;
	
	public Camera uiCamera;

	// Use this for initialization
	void Start ()
	{	
		// 启动时按保存的设置关掉声音和光效(0 为开)
		if (PlayerPrefs.GetInt("SoundKey") == 1)
		{
			AudioListener.volume = 0;
		}
		if (PlayerPrefs.GetInt("LightKey") == 1)
		{
			OffSystemSet();
		}
		Debug.Log("摄像机层次：" + uiCamera.cullingMask);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnSystemSet()
	{
		ProFlareSetupMain.SetActive(true);
		
		uiCamera.cullingMask = 1280;
	}
	
	public void OffSystemSet()
	{
		ProFlareSetupMain.SetActive(false);
		
		uiCamera.cullingMask = 256;
	}
}
