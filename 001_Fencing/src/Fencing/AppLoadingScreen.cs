/*
 * Creates a view model when the startup loading screen wakes, attaches it to the UI root on the
 * same object and sets its status text to the authorization message.
 */
using UiData;
using UnityEngine;
using UnityEngine.UI;

namespace Fencing
{
    

    public class AppLoadingScreen : MonoBehaviour
    {
        public AppLoadingScreenContext ViewModel { get; private set; }

        private void Awake()
        {
            ViewModel = new AppLoadingScreenContext();
            GetComponent<UIRootContext>().SetContext(ViewModel);
            ViewModel.State = "Authorization...";
        }
    }

    public class AppLoadingScreenContext : Context
    {
        private readonly Property<string> _privateStateProperty = new Property<string>();
        public Property<string> StateProperty
        {
            get { return _privateStateProperty; }
        }

        /// <summary>
        /// Reads and writes the bindable StateProperty, so any view bound to it follows the change.
        /// </summary>
        public string State
        {
            get { return StateProperty.GetValue(); }
            set { StateProperty.SetValue(value); }
        }
    }
}
