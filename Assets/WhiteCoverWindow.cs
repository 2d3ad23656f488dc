/*
 * Plays one of five effect prefabs under the white cover panel and hides that panel after a delay.
 * Reset restarts the timer and spawns the chosen effect as a child that destroys itself. Update
 * hides "Panel-WhiteCover" once 5 seconds pass after the last Reset.
 */
using UnityEngine;

public class WhiteCoverWindow : MonoBehaviour 
{
	//摄像机闪光
	public GameObject m_Camera_Flash;
	//变身闪光
	public GameObject m_Magic_Flash;
	//淡入
	public GameObject m_FadeIn;
	//淡出
	public GameObject m_FadeOut;
	//淡入淡出
	public GameObject m_FadeInAndOut;

	/// <summary>
	/// Starts at 0, so before any Reset the panel hides once game time passes 5 seconds.
	/// </summary>
	private float m_ftStartTime = 0.0f;
	
	void Update()
	{
		if (m_ftStartTime+5.0f < Time.time)
		{
			Base.GetInit().GetWindow("Panel-WhiteCover").SetActive(false);
		}
	}
	
	void Reset(int nID)
	{
		m_ftStartTime = Time.time;
		// IDs outside 0 to 4 only restart the timer; effects live 3 seconds, the fade in and out
		// 4, all ending before the 5-second hide.
		switch(nID)
		{
		//摄像机闪光
		case 0:
			GameObject cameraFlash = Instantiate(m_Camera_Flash, transform.position,Quaternion.identity)as GameObject;
			cameraFlash.transform.parent = gameObject.transform;
			Destroy(cameraFlash, 3.0f);
			break;
		//变身闪光
		case 1:
			GameObject magicFlash = Instantiate (m_Magic_Flash, transform.position, Quaternion.identity)as GameObject;
			magicFlash.transform.parent = gameObject.transform;
			Destroy (magicFlash, 3.0f);
			break;
		//淡入
		case 2:
			GameObject fadeIn = Instantiate (m_FadeIn, transform.position, Quaternion.identity)as GameObject;
			fadeIn.transform.parent = gameObject.transform;
			Destroy (fadeIn, 3.0f);
			break;
		//淡出
		case 3:
			GameObject fadeOut = Instantiate (m_FadeOut, transform.position, Quaternion.identity)as GameObject;
			fadeOut.transform.parent = gameObject.transform;
			Destroy (fadeOut, 3.0f);
			break;
		//淡入淡出
		case 4:
			GameObject fadeInAndOut = Instantiate (m_FadeInAndOut, transform.position, Quaternion.identity)as GameObject;
			fadeInAndOut.transform.parent = gameObject.transform;
			Destroy (fadeInAndOut, 4.0f);
			break;
		default:
			break;
		}
	}

}
