/*
 * Places the player, opponent, flag, light and main camera for each menu screen, using per-screen
 * presets of slot transforms. On every screen change while in the menu, it picks a preset by the
 * new screen's type name and, when several match, by player gender. It then applies the preset in
 * one of three ways: resetting local poses for animation-driven presets, snapping for immediate
 * transitions, or tweening everything plus the blur over TweenDuration. The first change after
 * start, after battle preparation or after the first battle tutorial snaps instead of tweening.
 * CustomizationCameras also moves the main camera and calls KillMainCameraTweeners first, so the
 * two never tween it at once.
 */
using System;
using DG.Tweening;
using UnityDI;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using S;
using PestelLib.UI;

namespace Fencing
{
    [Serializable]
    public class CustomizationSlotPositionPreset
    {
        /// <summary>
        /// Matched against the type name of the new screen component.
        /// </summary>
        public string ScreenName;
        public Transform PlayerSlot;
        public Transform OpponentSlot;
        public Transform FlagSlot;
        public Transform LightSlot;
        public Transform MainCameraSlot;
        public bool AnimDriven;
        public float CameraFloatScale;
        public bool IsImmediate;
        /// <summary>
        /// Only consulted when more than one preset shares a ScreenName; the player's gender must
        /// equal it exactly.
        /// </summary>
        public PlayerChar Gender = PlayerChar.All;
        /// <summary>
        /// True makes transitions enable the blur at its Start size; false fades the blur to zero
        /// and disables it.
        /// </summary>
        public bool Blur = true;
    }

    public class CustomizationSlotPositions : MonoBehaviour
    {
        [Dependency] private GameBBMediator _gameBbMediator;
        [Dependency("Player")] private Player _player;
        [Dependency("Opponent")] private AISportsman _opponent;

        [SerializeField] private List<CustomizationSlotPositionPreset> _presets = new List<CustomizationSlotPositionPreset>();
        /// <summary>
        /// Type names of screens that, when left, make the next preset snap into place instead of
        /// tweening.
        /// </summary>
        [SerializeField] private string[] _screensWithNoTransitionOut = null;

        [SerializeField] private Transform _light;
        [SerializeField] private Transform _flag;
        [SerializeField] private CamAnim _cameraAnim = null;
        [SerializeField] private Camera _mainCamera = null;

        /// <summary>
        /// Used when no preset names the new screen.
        /// </summary>
        [SerializeField] private CustomizationSlotPositionPreset _defaultPreset;

        [Dependency] private Gui _gui;
        [Dependency] private BlurOptimized _blurOptimized;

        /// <summary>
        /// Seconds for every slot, camera-float and blur tween in this component.
        /// </summary>
        public const float TweenDuration = 1;

        private Tweener _playerTweener;
        private Tweener _playerTweenerRotation;

        private Tweener _opponentTweener;
        private Tweener _opponentTweenerRotation;

        private Tweener _flagTweener;
        private Tweener _flagTweenerRotation;

        private Tweener _lightTweener;
        private Tweener _cameraFloatingTweener;

        private Tweener _blurTweener;

        private Tweener _mainCameraTweener;
        private Tweener _mainCameraTweenerRotation;

        /// <summary>
        /// Blur size configured on the blur component at Start; every "blur on" state returns to
        /// this value.
        /// </summary>
        private float _maxBlur;
        /// <summary>
        /// False until the first qualifying screen change. Battle preparation and the first
        /// tutorial reset it, so the next menu screen change snaps instead of tweening.
        /// </summary>
        private bool _inited;

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            // Read before any transition can lower it, so it holds the configured maximum.
            _maxBlur = _blurOptimized.blurSize;
            _gui.OnChangeScreen += OnChangeScreen;
            _gameBbMediator.OnBattlePrepare += OnBattlePrepare;
            _gameBbMediator.OnFirstBattleTutorialDone += OnFirstBattleTutorialDone;
        }

        void OnDestroy()
        {
            KillTweeners();
            if (_gui != null)
            {
                _gui.OnChangeScreen -= OnChangeScreen;    
            }

            if (_gameBbMediator != null)
            {
                _gameBbMediator.OnBattlePrepare -= OnBattlePrepare;
                _gameBbMediator.OnFirstBattleTutorialDone -= OnFirstBattleTutorialDone;    
            }
        }

        private void KillTweeners()
        {
            if (_playerTweener != null) _playerTweener.Kill();
            if (_playerTweenerRotation != null) _playerTweenerRotation.Kill();
            if (_opponentTweener != null) _opponentTweener.Kill();
            if (_opponentTweenerRotation != null) _opponentTweenerRotation.Kill();
            if (_flagTweener != null) _flagTweener.Kill();
            if (_flagTweenerRotation != null) _flagTweenerRotation.Kill();
            if (_lightTweener != null) _lightTweener.Kill();
            if (_cameraFloatingTweener != null) _cameraFloatingTweener.Kill();
            KillMainCameraTweeners();
        }

        /// <summary>
        /// Public so CustomizationCameras.TweenTo can stop these before starting its own camera
        /// tween. It also calls KillTweens on a CustomizationCameras on this GameObject, which
        /// stops that component's tweens too.
        /// </summary>
        public void KillMainCameraTweeners()
        {
            if (_mainCameraTweener != null) _mainCameraTweener.Kill();
            if (_mainCameraTweenerRotation != null) _mainCameraTweenerRotation.Kill();

            var customizationCameras = GetComponent<CustomizationCameras>();
            if (customizationCameras != null)
            {
                customizationCameras.KillTweens();
            }
        }

        private void KillBlurTweener()
        {
            if (_blurTweener != null)
            {
                _blurTweener.Kill();
                _blurTweener = null;
            }
        }

        private void OnBattlePrepare()
        {
            _inited = false;
        }

        private void OnFirstBattleTutorialDone()
        {
            _inited = false;
        }

        private void OnChangeScreen(Component component, Component component1)
        {
            // Screen changes outside the menu leave all objects where they are.
            if (!_gameBbMediator.IsInMenu) return;

            // component is the screen being left and component1 is the screen being shown.
            var newScreen = component1.GetType().Name;
            var matchingScreens = _presets.Where(x => x.ScreenName == newScreen).ToArray();
            CustomizationSlotPositionPreset screenPreset = null;
            // Example: with two presets sharing a ScreenName, one for Man and one for Woman, a Man
            // player gets the Man preset. If neither gender matches, screenPreset stays null and
            // the error below is logged.
            if (matchingScreens.Length > 1)
            {
                screenPreset = matchingScreens.FirstOrDefault(x => x.Gender == _player.GetGender());
            }
            else if (matchingScreens.Length == 1 )
            {
                screenPreset = matchingScreens[0];
            }
            else
            {
                screenPreset = _defaultPreset;
            }

            if (screenPreset == null)
            {
                Debug.LogError($"Cannot find screen preset for {newScreen}. Gender {_player.GetGender()}");
                return;
            }

            // This depends only on the screen being left, so it is computed before any tween is
            // killed.
            var isFastTransition = IsFastTransitionOut(component);
            
            // Stops running slot and camera tweens so they do not fight the new placement; the
            // blur tween is stopped only in the tweened branch.
            KillTweeners();

            // Animation-driven presets zero the characters' local poses and place the camera by
            // the slot's local pose; nothing is tweened and _inited is not changed.
            if (screenPreset.AnimDriven)
            {
                _player.transform.localPosition = Vector3.zero;
                _player.transform.localRotation = Quaternion.identity;

                _opponent.transform.localPosition = Vector3.zero;
                _opponent.transform.localRotation = Quaternion.identity;

                _cameraAnim.Scale = screenPreset.CameraFloatScale;

                _mainCamera.transform.localPosition = screenPreset.MainCameraSlot.localPosition;
                _mainCamera.transform.localRotation = screenPreset.MainCameraSlot.localRotation;
            }
            else if (screenPreset.IsImmediate || isFastTransition)
            {
                ImmediateTransition(screenPreset);
            }
            else if (_inited)
            {
                ToSlot(_player.transform, screenPreset.PlayerSlot, out _playerTweener, out _playerTweenerRotation);
                ToSlot(_opponent.transform, screenPreset.OpponentSlot, out _opponentTweener, out _opponentTweenerRotation);
                ToSlot(_flag, screenPreset.FlagSlot, out _flagTweener, out _flagTweenerRotation, true);
                ToSlot(_light, screenPreset.LightSlot, out _lightTweener);
                ToSlot(_mainCamera.transform, screenPreset.MainCameraSlot, out _mainCameraTweener, out _mainCameraTweenerRotation);

                _cameraFloatingTweener = DOTween.To(() => _cameraAnim.Scale, x => _cameraAnim.Scale = x, screenPreset.CameraFloatScale, TweenDuration);

                KillBlurTweener();
                // Turning blur on enables the effect as the tween starts and grows it to _maxBlur.
                // Turning it off shrinks it to zero first and disables it only on completion, so
                // the fade stays visible.
                if (screenPreset.Blur)
                {
                    _blurTweener = DOTween.To(
                        () => _blurOptimized.blurSize,
                        x => _blurOptimized.blurSize = x,
                        _maxBlur, TweenDuration)
                        .SetUpdate(true)
                        .OnStart(() =>
                        {
                            _blurOptimized.enabled = true;
                        });
                }
                else
                {
                    _blurTweener = DOTween.To(
                        () => _blurOptimized.blurSize,
                        x => _blurOptimized.blurSize = x,
                        0, TweenDuration)
                        .SetUpdate(true)
                        .OnComplete(() =>
                        {
                            _blurOptimized.enabled = false;
                        });
                }
            }
            else
            {
                // For the first transition since start or since a battle event, mark the component
                // as inited and snap, so later changes tween from this pose.
                _inited = true;
                ImmediateTransition(screenPreset);
            }
        }

        /// <summary>
        /// Applies the preset in world space at once. The light keeps its position and only copies
        /// the slot's rotation, and the blur is set without fading.
        /// </summary>
        private void ImmediateTransition(CustomizationSlotPositionPreset screenPreset)
        {
            _player.transform.position = screenPreset.PlayerSlot.position;
            _player.transform.rotation = screenPreset.PlayerSlot.rotation;

            _opponent.transform.position = screenPreset.OpponentSlot.position;
            _opponent.transform.rotation = screenPreset.OpponentSlot.rotation;

            _flag.transform.position = screenPreset.FlagSlot.position;
            _flag.transform.rotation = screenPreset.FlagSlot.rotation;

            _light.transform.rotation = screenPreset.LightSlot.rotation;

            _cameraAnim.Scale = screenPreset.CameraFloatScale;

            _mainCamera.transform.position = screenPreset.MainCameraSlot.position;
            _mainCamera.transform.rotation = screenPreset.MainCameraSlot.rotation;

            _blurOptimized.enabled = screenPreset.Blur;
            _blurOptimized.blurSize = screenPreset.Blur ? _maxBlur : 0;
        }

        /// <summary>
        /// Tweens the position in world space, or in local space when useLocalSpace is set; the
        /// rotation is always tweened in world space toward the slot's Euler angles.
        /// </summary>
        private void ToSlot(Transform target, Transform slot, out Tweener positionTweener, out Tweener rotationTweener, bool useLocalSpace = false)
        {
            if (useLocalSpace)
            {
                positionTweener = DOTween.To(() => target.transform.localPosition, (x) => target.transform.localPosition = x, slot.localPosition, TweenDuration)
                    .SetUpdate(true);
            }
            else
            {
                positionTweener = DOTween.To(() => target.transform.position, (x) => target.transform.position = x, slot.position, TweenDuration)
                    .SetUpdate(true);
            }
            ToSlot(target, slot, out rotationTweener);
        }

        private void ToSlot(Transform target, Transform slot, out Tweener rotationTweener)
        {
            rotationTweener = DOTween.To(() => target.transform.rotation, (x) => target.transform.rotation = x, slot.rotation.eulerAngles, TweenDuration)
                .SetUpdate(true);
        }
        
        /// <summary>
        /// Returns false when there is no previous screen, so the first screen shown is not treated
        /// as a fast exit.
        /// </summary>
        private bool IsFastTransitionOut(Component fromScreen)
        {
            if (fromScreen == null) return false;
            
            var fromScreenName = fromScreen.GetType().Name;
            for (int i = 0; i < _screensWithNoTransitionOut.Length; i++)
            {
                if (_screensWithNoTransitionOut[i] == fromScreenName) return true;
            }
            return false;
        }
    }
}
