// Stand-in for Unity's Animator: keeps the state it was told to play and draws nothing.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string state = "";
        public void Play(string stateName) { state = stateName; }
    }
}
