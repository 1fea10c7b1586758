// Replacement of the maker's framework (PestelLib): namespaces of the framework that client files import with a
// using directive but take no type from. A namespace exists only through a type in it, so each holds one empty
// internal class and nothing else.
namespace PestelLib.UI.Screen
{
    internal static class NamespaceMarker
    {
    }
}

namespace PestelLib.Mecanim
{
    internal static class NamespaceMarker
    {
    }
}

namespace PestelLib.MecanimTransitionStorage
{
    internal static class NamespaceMarker
    {
    }
}

namespace PestelLib.Utils.SpritePool
{
    internal static class NamespaceMarker
    {
    }
}

namespace PestelLib.UniGif
{
    internal static class NamespaceMarker
    {
    }
}

namespace PestelLib.SharedConfig
{
    internal static class NamespaceMarker
    {
    }
}
