/*
 * Shows this object only while the GUI is on CustomizationScreen and then copies the player's
 * local rotation onto it every frame. Dependencies are injected in Start, and the screen handler
 * is removed on destroy.
 */
using UnityEngine;
using UnityDI;
using PestelLib.UI;

namespace Fencing
{
    public class Postament : MonoBehaviour
    {
        [Dependency] private Gui _gui;
        [Dependency("Player")] private Player _player;
        private bool _inCustomization;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _gui.OnChangeScreen += GuiOnOnChangeScreen;
        }

        private void GuiOnOnChangeScreen(Component from, Component to)
        {
            // This is an exact type match, so a subclass of CustomizationScreen counts as another
            // screen.
            _inCustomization = (to.GetType()) == typeof(CustomizationScreen);
            // The handler stays subscribed while the object is inactive, which is what lets a
            // later screen change switch it back on.
            gameObject.SetActive(_inCustomization);
        }

        void Update()
        {
            if (_player == null)
                return;

            if (!_inCustomization)
                return;

            transform.localRotation = _player.transform.localRotation;
        }

        private void OnDestroy()
        {
            _gui.OnChangeScreen -= GuiOnOnChangeScreen;
        }
    }
}
