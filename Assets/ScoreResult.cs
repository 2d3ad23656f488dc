/*
 * Plays a scale-in for a result badge. Reset sets the scale to 5, and Update eases it toward 1
 * each frame, then sends ShakeStart once when it is close enough.
 */
using UnityEngine;

public class ScoreResult : MonoBehaviour
{
	// -------------------------------
	// variables
	private bool m_bShake = false;
	private Vector3 m_vScale = Vector3.zero;
	// -------------------------------

	// -------------------------------
	// functions
	void Update()
	{
		// Before Reset is ever called the scale starts at zero, so the badge grows up to 1 and
		// still sends ShakeStart.
		m_vScale = Vector3.Lerp(m_vScale, new Vector3(1.0f, 1.0f, 1.0f), Time.deltaTime * 22f);
		transform.localScale = m_vScale;      
		// The flag makes ShakeStart fire once per Reset, when the x scale is within 0.01 of 1.
		if (!m_bShake && Mathf.Abs(m_vScale.x - 1.0f) < 0.01f)
		{                                        
			SendMessage("ShakeStart", SendMessageOptions.DontRequireReceiver);  
			m_bShake = true;  
		}
	}

	void Reset()
	{
		m_vScale = new Vector3(5.0f, 5.0f, 5.0f);
		transform.localScale = m_vScale;

		m_bShake = false;
	}
	// -------------------------------
}
