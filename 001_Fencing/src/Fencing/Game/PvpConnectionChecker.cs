using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The connection checker the client runs (TaskInitDependencyInjection registers it): besides
    /// the periodic check, it checks each time the PvP screen comes up, so that the screen's Fight
    /// knows whether an opponent can be looked for.
    /// </summary>
    public class PvpConnectionChecker : ConnectionChecker
    {
        [Dependency]
        private Gui _gui;

        protected override void Start()
        {
            base.Start();
            _gui.OnChangeScreen += OnChangeScreen;
        }

        private void OnDestroy()
        {
            if (_gui != null)
            {
                _gui.OnChangeScreen -= OnChangeScreen;
            }
        }

        private void OnChangeScreen(Component from, Component to)
        {
            if (to is PvpScreen)
            {
                Check();
            }
        }
    }
}
