/*
 * Back button that sends OpenWindow with 0 upwards to any parent handling it.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class LeiJiEvent : MonoBehaviour 
{
	public UIButton	backBtn;

	void Start()
	{
		backBtn.SetClickEvent(BackEvent, 0);
	}

	void BackEvent(object obj)
	{
		SendMessageUpwards("OpenWindow", 0, SendMessageOptions.DontRequireReceiver);
	}
}
