using UnityEngine;
using SampleClassLibrary;
using Cyrero;

public class GameSystemSettings : MonoBehaviour {
	
	public GameObject ProFlareSetupMain;
	
	public Camera uiCamera;

	// Use this for initialization
	void Start ()
	{	
		Debug.Log("摄像机层次：" + uiCamera.cullingMask);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void OnSystemSet()
	{
		ProFlareSetupMain.SetActive(true);
		
		// Assigns the whole mask, so layers enabled elsewhere are replaced, not added to.
		uiCamera.cullingMask = 1280;
	}
	
	public void OffSystemSet()
	{
		ProFlareSetupMain.SetActive(false);
		
		uiCamera.cullingMask = 256;
	}
}
