// Stand-in for NGUI's UIButtonColor: the button's visual state and its default colour.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state = State.Normal;
    public Color defaultColor = Color.white;

    public void SetState(State newState, bool immediate)
    {
        state = newState;
    }
}
