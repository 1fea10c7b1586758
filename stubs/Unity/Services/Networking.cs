// Stand-in for the Unity engine (UnityEngine.WWW, UnityEngine.Networking). There is no network here; the client
// only declares a WWW field and imports UnityEngine.Networking, so neither type has members.
namespace UnityEngine
{
    public class WWW
    {
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
