// Replacement of the maker's framework (PestelLib.SharedLogicClient): a namespace that a client file imports with a
// using directive (GameBBMediator) but takes no type from. A namespace exists only through a type in it, so it
// holds one empty internal class and nothing else.
namespace PestelLib.SharedLogicClient.Synchro
{
    internal static class NamespaceMarker
    {
    }
}
