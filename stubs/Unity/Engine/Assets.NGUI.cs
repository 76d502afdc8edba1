// Stand-in for the Unity engine types that only the NGUI stand-ins' fields use: AudioClip (an
// asset) and Animation (a component). Plain classes with no behaviour.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Animation : Behaviour
    {
    }
}
