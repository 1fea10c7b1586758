// Replacement of the maker's framework (PestelLib.NotificationSystem): namespaces that client files import with a
// using directive (RegistrationScreen, GameBBMediator) but take no type from. A namespace exists only through a
// type in it, so each holds one empty internal class and nothing else.
namespace PestelLib.NotificationSystem.Localization
{
    internal static class NamespaceMarker
    {
    }
}

namespace PestelLib.NotificationSystem.Notifications
{
    internal static class NamespaceMarker
    {
    }
}
