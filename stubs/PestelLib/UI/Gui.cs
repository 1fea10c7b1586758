// Replacement of the maker's framework (PestelLib.UI): Gui, the screen manager. A screen is its prefab loaded through
// Resources by name (a blank GameObject given the screen component where the prefab has none), shown on a layer;
// Gui keeps the shown screens per layer, answers Get/TopScreen/TopDialog from them and tells the screens and its
// listeners what happens to them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PestelLib.UI
{
    /// <summary>
    /// The layer a screen is shown on. Up to Fence: screen layers (TopScreen, GoBack); PlayerStats to Loading:
    /// overlays; from Dialog on: dialog layers (TopDialog, AnyVisibleDialog).
    /// </summary>
    public enum GuiScreenType
    {
        AdditionalBackground, Screen, Normal, Menu, Window, MAIN_MENU, MENU_LIST, Popup, PushedPopup, NonModal, System,
        VISIBLE, Fence,
        PlayerStats, Battle, InGame, Mode, Overlay, NonUiScreen, Loading,
        Dialog, FullScreen, ModalNoHide, NonModalityDialog, ANIMATED_POP
    }

    /// <summary>What happens to a screen. The files name the same event in several ways; those names are one value.</summary>
    public enum ScreenEvent
    {
        Create,
        Shown,
        ScreenShown = Shown, ShowScreen = Shown, OnAfterShow = Shown, Activated = Shown, OnActive = Shown, Open = Shown,
        Hiden,
        HideScreen = Hiden, OnAfterHide = Hiden, OnClosed = Hiden, Close = Hiden,
        OpenClose, BackButtonPressed, ButtonDown, ButtonUp, ButtonClick
    }

    /// <summary>A screen component that wants to hear what happens to it.</summary>
    public interface IScreen
    {
        void OnScreenEvent(ScreenEvent evt);
    }

    public class Gui : MonoBehaviour
    {
        private readonly List<Component> _screens = new List<Component>();
        private readonly Dictionary<GuiScreenType, List<Component>> _layers = new Dictionary<GuiScreenType, List<Component>>();
        private readonly Dictionary<Component, GuiScreenType> _layerOf = new Dictionary<Component, GuiScreenType>();
        private readonly List<Component> _visible = new List<Component>();
        private Canvas _canvas;
        private Component _focused;
        private int _focusedIndex;

        /// <summary>(from, to) whenever TopScreen changes.</summary>
        public event Action<Component, Component> OnChangeScreen;

        public event Action<GameObject, ScreenEvent> OnScreenEvent;

        /// <summary>The canvas the screens are made under.</summary>
        public Canvas Canvas
        {
            get
            {
                if (_canvas == null)
                {
                    var go = new GameObject("Canvas");
                    go.transform.SetParent(transform, false);
                    _canvas = go.AddComponent<Canvas>();
                    go.AddComponent<GraphicRaycaster>();
                }
                return _canvas;
            }
        }

        /// <summary>The last shown screen of the screen layers that is still visible.</summary>
        public Component TopScreen => Top(layer => layer <= GuiScreenType.Fence);

        /// <summary>The last shown dialog that is still visible.</summary>
        public Component TopDialog => Top(layer => layer >= GuiScreenType.Dialog);

        public bool AnyVisibleDialog => TopDialog != null;

        /// <summary>
        /// Shows the screen of type T, made the first time and kept, on the layer; with hidePrevious the screen
        /// shown before on that layer is hidden, to come back when this one is hidden.
        /// </summary>
        public T Show<T>(GuiScreenType type = GuiScreenType.Screen, bool hidePrevious = true) where T : Component
        {
            var screen = Made(typeof(T));
            Show(screen, type, hidePrevious);
            return (T)screen;
        }

        /// <summary>
        /// Shows the screen of that type on the layer over the others; with preload it is only made and set active, to
        /// be hidden again (TaskUIPreload): it is no shown screen, hears no screen event and changes no TopScreen.
        /// </summary>
        public Component Show(Type screenType, GuiScreenType type, bool preload)
        {
            var screen = Made(screenType);
            if (preload)
                screen.gameObject.SetActive(true);
            else
                Show(screen, type, false);
            return screen;
        }

        private Component Made(Type screenType)
        {
            _screens.RemoveAll(s => s == null);
            return _screens.FirstOrDefault(s => s.GetType() == screenType) ?? Create(screenType, screenType.Name);
        }

        /// <summary>Shows a new screen made from the named prefab, over the others of the layer.</summary>
        public T Show<T>(string prefab, GuiScreenType type) where T : Component
        {
            var screen = Create(typeof(T), prefab);
            Show(screen, type, false);
            return (T)screen;
        }

        /// <summary>The screen of type T (with that GameObject name, if given) made and not closed, shown or not.</summary>
        public T Get<T>(string name = null) where T : Component
        {
            _screens.RemoveAll(s => s == null);
            return _screens.OfType<T>().FirstOrDefault(s => name == null || s.gameObject.name == name);
        }

        /// <summary>Hides the screen; with showPrevious the one it hid on its layer comes back.</summary>
        public void Hide(GameObject screenObject, bool showPrevious = true)
        {
            var screen = _screens.FirstOrDefault(s => s.gameObject == screenObject);
            if (screen == null)
            {
                screenObject.SetActive(false);
                return;
            }
            var before = TopScreen;
            if (_layerOf.TryGetValue(screen, out var layer))
            {
                var stack = _layers[layer];
                var wasTop = stack.Last() == screen;
                stack.Remove(screen);
                _layerOf.Remove(screen);
                if (_visible.Contains(screen))
                    SetVisible(screen, false);
                if (showPrevious && wasTop && stack.Count > 0 && !_visible.Contains(stack.Last()))
                    SetVisible(stack.Last(), true);
            }
            else
            {
                screenObject.SetActive(false);
            }
            ChangeScreen(before);
        }

        public void Hide<T>(bool showPrevious = true) where T : Component
        {
            var screen = Get<T>();
            if (screen != null)
                Hide(screen.gameObject, showPrevious);
        }

        /// <summary>Hides and destroys the screen.</summary>
        public void Close(GameObject screenObject)
        {
            Hide(screenObject);
            _screens.RemoveAll(s => s.gameObject == screenObject);
            Destroy(screenObject);
        }

        public void Close<T>() where T : Component
        {
            var screen = Get<T>();
            if (screen != null)
                Close(screen.gameObject);
        }

        /// <summary>Hides the top screen, bringing back the one it hid.</summary>
        public void GoBack()
        {
            var top = TopScreen;
            if (top != null)
                Hide(top.gameObject);
        }

        /// <summary>Puts the screen of type T in front of the others under the canvas until ResetFocusScreen.</summary>
        public void FocusScreen<T>() where T : Component
        {
            var screen = Get<T>();
            if (screen == null)
                return;
            _focused = screen;
            _focusedIndex = screen.transform.GetSiblingIndex();
            screen.transform.SetSiblingIndex(int.MaxValue);
        }

        /// <summary>Ends the focus; with restoreOrder the screen goes back to where it was among the others.</summary>
        public void ResetFocusScreen(bool restoreOrder)
        {
            if (_focused != null && restoreOrder)
                _focused.transform.SetSiblingIndex(_focusedIndex);
            _focused = null;
        }

        /// <summary>Closes the screens shown over the battle (the InGame layer), if any.</summary>
        public void ClearSemiBattleScreenIfExists()
        {
            if (_layers.TryGetValue(GuiScreenType.InGame, out var stack))
                foreach (var screen in stack.ToArray())
                    Close(screen.gameObject);
        }

        private Component Create(Type screenType, string prefab)
        {
            var go = Instantiate(Resources.Load<GameObject>(prefab), Canvas.transform, false);
            go.name = prefab;
            var screen = go.GetComponent(screenType) ?? go.AddComponent(screenType);
            _screens.Add(screen);
            Raise(screen, ScreenEvent.Create);
            return screen;
        }

        private void Show(Component screen, GuiScreenType type, bool hidePrevious)
        {
            var before = TopScreen;
            if (_layerOf.TryGetValue(screen, out var oldLayer))
                _layers[oldLayer].Remove(screen);
            if (!_layers.TryGetValue(type, out var stack))
                _layers[type] = stack = new List<Component>();
            if (hidePrevious && stack.Count > 0 && _visible.Contains(stack.Last()))
                SetVisible(stack.Last(), false);
            stack.Add(screen);
            _layerOf[screen] = type;
            SetVisible(screen, true);
            ChangeScreen(before);
        }

        private void SetVisible(Component screen, bool visible)
        {
            _visible.Remove(screen);
            if (visible)
                _visible.Add(screen);
            screen.gameObject.SetActive(visible);
            Raise(screen, visible ? ScreenEvent.Shown : ScreenEvent.Hiden);
        }

        private Component Top(Func<GuiScreenType, bool> layers)
        {
            return _visible.LastOrDefault(s => s != null && s.gameObject.activeSelf && _layerOf.TryGetValue(s, out var layer) && layers(layer));
        }

        private void ChangeScreen(Component before)
        {
            var after = TopScreen;
            if (!ReferenceEquals(before, after))
                Call(OnChangeScreen, handler => handler(before, after));
        }

        private void Raise(Component screen, ScreenEvent evt)
        {
            Call<Action<ScreenEvent>>(screen is IScreen own ? own.OnScreenEvent : null, handler => handler(evt));
            Call(OnScreenEvent, handler => handler(screen.gameObject, evt));
        }

        /// <summary>Calls each delegate in its own try: an exception is logged and the others still hear, as the engine does with its callbacks.</summary>
        private static void Call<T>(T handlers, Action<T> call) where T : Delegate
        {
            foreach (var handler in handlers?.GetInvocationList() ?? new Delegate[0])
            {
                try { call((T)handler); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
