/// <summary>
/// The game's log: what the client's code writes goes to the engine's log. Files that import
/// UnityEngine at the top and the files that name it global::Debug write here.
/// </summary>
internal static class Debug
{
    public static bool isDebugBuild
    {
        get { return UnityEngine.Debug.isDebugBuild; }
    }

    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogError(object message, object context = null)
    {
        UnityEngine.Debug.LogError(message);
    }

    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }
}
