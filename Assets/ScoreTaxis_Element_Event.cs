/*
 * Forwards input on a ranking row. A click is sent to the row's root as SelectOne, and drags and
 * presses go to the ranking panel as DragEvent and PressEvent.
 */
using UnityEngine;

public class ScoreTaxis_Element_Event : MonoBehaviour
{
	// -------------------------------
	// variables
	public GameObject m_Root;
	private GameObject m_UI;
	// -------------------------------

	// -------------------------------
	// functions
	void OnClick()
	{
		m_Root.SendMessage("SelectOne", SendMessageOptions.DontRequireReceiver);
	}

	void OnDrag(Vector2 delta)
	{
		if (null == m_UI)
		{
			m_UI = GameObject.FindWithTag("UI");
		}

		// The drag delta is sent to the ranking panel, so a drag that starts on a row is handled
		// by the panel rather than by the row.
		Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("DragEvent", delta, SendMessageOptions.DontRequireReceiver);
	}

	void OnPress(bool isDown)
	{
		if (null == m_UI)
		{
			m_UI = GameObject.FindWithTag("UI");
		}

		Base.GetInit().GetWindow("Panel-Theme-Taxis").SendMessage("PressEvent", isDown, SendMessageOptions.DontRequireReceiver);
	}
	// -------------------------------
}
