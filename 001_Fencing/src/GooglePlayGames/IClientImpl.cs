#if !UNITY_EDITOR && (UNITY_ANDROID || (UNITY_IOS || UNITY_IPHONE)) && UNITY_5
using GooglePlayGames.Native.PInvoke;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);

        void GetPlayerStats(System.IntPtr apiClientPtr,
                                   System.Action<CommonStatusCodes, PlayerStats> callback);

    }
}

#endif
