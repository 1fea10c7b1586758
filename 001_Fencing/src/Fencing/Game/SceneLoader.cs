using System;
using System.Collections;
using System.Collections.Generic;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;
using UnityEngine.SceneManagement;

namespace Fencing
{
    /// <summary>
    /// Loads a fight's scene over the running one. While a load (or anything else put in
    /// ActiveLoaders) is under way IsLoading is true, and the screens ignore the buttons that would
    /// start another. The VS loading screen covers the load and goes when it is done; without it
    /// the app's loading screen comes up and the caller closes it.
    /// </summary>
    public static class SceneLoader
    {
        public static readonly List<object> ActiveLoaders = new List<object>();

        public static bool IsLoading
        {
            get { return ActiveLoaders.Count > 0; }
        }

        public static void LoadScene(string sceneName, Action onLoadDone, bool useVsScreen)
        {
            ActiveLoaders.Add(sceneName);
            var gui = ContainerHolder.Container.Resolve<Gui>();
            LoadingScreen vsScreen = null;
            if (useVsScreen)
            {
                vsScreen = gui.Show<LoadingScreen>(GuiScreenType.Loading);
                vsScreen.Init(null, null, true);
            }
            else
            {
                gui.Show<AppLoadingScreen>(GuiScreenType.Loading);
            }
            ContainerHolder.Container.Resolve<UpdateProvider>().StartCoroutine(Load(sceneName, onLoadDone, gui, vsScreen));
        }

        private static IEnumerator Load(string sceneName, Action onLoadDone, Gui gui, LoadingScreen vsScreen)
        {
            yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            ActiveLoaders.Remove(sceneName);
            if (onLoadDone != null)
            {
                onLoadDone();
            }
            if (vsScreen != null)
            {
                vsScreen.LoadComplete();
                gui.Close(vsScreen.gameObject);
            }
        }
    }
}
