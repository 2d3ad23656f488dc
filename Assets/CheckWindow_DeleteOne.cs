/*
 * On click, asks the check window to withdraw the item in slot m_nIndex.
 */
using UnityEngine;

public class CheckWindow_DeleteOne : MonoBehaviour {

	public int m_nIndex = 0;

	void OnClick(){
		Base.GetInit().GetWindow("Panel-CheckWindow").SendMessage("UnCheckOne",m_nIndex,SendMessageOptions.RequireReceiver);
	}
}
