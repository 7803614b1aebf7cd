// Stand-in for the Unity engine's Light and Projector: nothing is lit or projected; they keep their settings.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Projector : Behaviour
    {
    }
}
