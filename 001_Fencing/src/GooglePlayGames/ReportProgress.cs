#if !UNITY_EDITOR && (UNITY_ANDROID || (UNITY_IOS || UNITY_IPHONE)) && UNITY_5

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
#endif
