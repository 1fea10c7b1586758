/*
 * Read source: ReadCacheOrNetwork is zero and therefore the default; ReadNetworkOnly is one.
 */
namespace GooglePlayGames.BasicApi
{

    public enum DataSource {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }
}
