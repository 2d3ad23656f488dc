// Stand-in for Unity's colliders, cameras, renderers and the audio listener: they keep their state and draw or
// play nothing. A disabled collider keeps NGUI's clicks from the object, as in Unity.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material mMaterial;
        public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
