/*
 * On click, sends its configured state and then its avatar part to the Panel-ChangeClothing
 * window, which must have receivers for both SetState and SetPart.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class ChangeClothingStateChange : MonoBehaviour {

	public int m_nState = 0;
	public AttireTle.EAvtPart m_Part;


	void OnClick(){
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("SetState",m_nState,SendMessageOptions.RequireReceiver);
		Base.GetInit().GetWindow("Panel-ChangeClothing").SendMessage("SetPart",m_Part,SendMessageOptions.RequireReceiver);
	}

}
