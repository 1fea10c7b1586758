// Stand-in for the Unity engine (UnityEngine.Video): no video plays here; the client only imports the namespace.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
    }
}
