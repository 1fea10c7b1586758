// Stand-in for the Unity engine (UnityEngine.SceneManagement). There are no scene files here: loading a scene by
// name only records it as loaded (a single load replaces the recorded scenes, an additive one adds to them) and
// completes at once; nothing is instantiated or destroyed. Unloading forgets the name.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        static readonly List<string> _loaded = new List<string>();

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
                _loaded.Clear();
            _loaded.Add(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }

        [System.Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName) => _loaded.Remove(sceneName);
    }
}
