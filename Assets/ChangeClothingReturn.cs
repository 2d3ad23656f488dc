/*
 * Forwards a press on this object to its parent as ReturnToLastState, and ignores presses that
 * come within 0.4 seconds of the last accepted one.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;


public class ChangeClothingReturn : MonoBehaviour {

	private float m_ftLastPressTime = -3600.0f;

	void OnPress ( bool isDown){
		if( isDown && (m_ftLastPressTime + 0.4f) < Time.time ){
			m_ftLastPressTime = Time.time;
			transform.parent.SendMessage("ReturnToLastState",SendMessageOptions.RequireReceiver);
		}
	}

	void SetTime(){
		m_ftLastPressTime = Time.time;
	}
}
