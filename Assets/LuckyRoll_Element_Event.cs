/*
 * Forwards press and drag events on this object to the linked LuckyRoll_Element, which times long
 * presses.
 */
using UnityEngine;

public class LuckyRoll_Element_Event : MonoBehaviour {

    public LuckyRoll_Element m_Root;

    void OnDrag(Vector2 delta)
    {
        m_Root.DragEvent();
    }

    void OnPress(bool isDown)
    {
        m_Root.PressEvent(isDown);
    }
}
