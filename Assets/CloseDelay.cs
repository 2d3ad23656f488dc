/*
 * ScaleEnd plays the end animation and starts a 0.25 second countdown; Update counts it down and
 * deactivates this object when it runs out.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class CloseDelay : MonoBehaviour
{

	public GameObject m_Scale_Obj;

	/// <summary>
	/// A value of -1 means no close is pending.
	/// </summary>
	private float m_ftCloseDelay = -1.0f;

	// Update is called once per frame
	void Update ()
	{
		Close_Delay();
	}
	
	void Close_Delay(){
		if( m_ftCloseDelay >= 0.0f ){
			m_ftCloseDelay -= Time.deltaTime;
			if( m_ftCloseDelay < 0.0f ){
				m_ftCloseDelay = -1.0f;
				gameObject.SetActive(false);
			}
		}
	}
	
	
	void ScaleEnd(){
		if( m_ftCloseDelay >= 0.0f ){
			return;
		}
		m_ftCloseDelay = 0.25f;
		m_Scale_Obj.GetComponent<Animator>().Play("end");
	}
	
}
