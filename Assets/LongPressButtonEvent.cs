/*
 * Once a press lasts fPressTime seconds, sends OpenDeleteUI upwards one time; releasing resets the
 * timer.
 */
using UnityEngine;

public class LongPressButtonEvent : MonoBehaviour {
	public float fPressTime = 1.5f;
	private float fCurTime;

	private bool isPress = false;

	void OnPress(bool _isPress)
	{
		isPress = _isPress;
		fCurTime = fPressTime;
	}

	void Update()
	{
		if(isPress)
		{
			fCurTime -= Time.deltaTime;

			if(fCurTime <= 0)
			{
				LongPressEvent();
				isPress = false;
			}
		}
	}

	void LongPressEvent()
	{
		gameObject.SendMessageUpwards("OpenDeleteUI", SendMessageOptions.DontRequireReceiver);
	}
}
