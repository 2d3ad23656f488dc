/*
 * On click, opens the newbie tip window and resets it with language text 50406.
 */
using UnityEngine;

public class ChangeClothing_Lock : MonoBehaviour {

	void OnClick(){
		Base.GetInit().GetWindow("Panel-NewbieTipWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-NewbieTipWindow").SendMessage("Reset",Singleton<LanguageHelper>.InStance().FindLanguage(50406),SendMessageOptions.RequireReceiver);
	}
}
