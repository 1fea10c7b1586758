/*
 * Moves the DefaultCamera transform with DOTween toward per-part camera anchors, or back to the
 * pose it had at Start. A move is started on demand through FocusOn and the context-menu
 * shortcuts, or automatically when the customization module reports a change while a
 * CustomizationScreen is open. Each move first asks CustomizationSlotPositions to stop its
 * main-camera tweens, and that call also stops the tweens held here, so only one set of tweens
 * drives the camera. Clicks on this object only raise OnFreeCameraActivated.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using PestelLib.SharedLogic;
using S;
using PestelLib.SharedLogic.Modules;
using PestelLib.UI;

// ReSharper disable once CheckNamespace
namespace Fencing
{
    [System.Serializable]
    public class CustomizationCamera
    {
        public Transform Cam;
        public CustomizationPart Part;
    }

    public class CustomizationCameras : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Starts as an empty delegate so the click handler can invoke it without a null check.
        /// </summary>
        public System.Action OnFreeCameraActivated = () => { };

        [SerializeField] private CustomizationSlotPositions _customizationSlotPositions;
        [Dependency] private SharedLogicCore _sharedLogic;
        [Dependency] private Gui _gui;

        public List<CustomizationCamera> Cameras;

        /// <summary>
        /// The camera transform that is actually moved; its pose at Start becomes the default
        /// target.
        /// </summary>
        public Transform DefaultCamera;

        private Vector3 _defaultPos;
        private Vector3 _defaultRot;
        private Tweener _tweener;
        private Tweener _tweenerRotation;

        private CustomizationModule _customizationModule;

        void Start()
        {
            // Injection must run before _sharedLogic and _gui are used below and in the change
            // handler.
            ContainerHolder.Container.BuildUp(this);
            _defaultPos = DefaultCamera.position;
            _defaultRot = DefaultCamera.localRotation.eulerAngles;
            _customizationModule = _sharedLogic.Context.CustomizationModule;
            _customizationModule.OnCustomizationChanged += OnCustomizationChanged;
        }

        private void OnCustomizationChanged(CustomizationPart customizationPart, string s, string colorId)
        {
            if (_gui.Get<CustomizationScreen>() == null)
            {
                return;
            }
            
            FocusOn(customizationPart);
        }

        public void FocusOn(CustomizationPart part)
        {
            // First throws InvalidOperationException when no entry matches the part. Position is
            // taken in world space and rotation in local space, matching how TweenTo applies them.
            var t = Cameras.First(x => x.Part == part).Cam;
            var pos = t.position;
            var rot = t.localRotation.eulerAngles;

            TweenTo(pos, rot);
        }

        [ContextMenu("Default position")]
        public void DefaultPosition()
        {
            TweenTo(_defaultPos, _defaultRot);
        }

        public void KillTweens()
        {
            if (_tweener != null)
            {
                _tweener.Kill();
                _tweener = null;
            }

            if (_tweenerRotation != null)
            {
                _tweenerRotation.Kill();
                _tweenerRotation = null;
            }
        }

        /// <summary>
        /// Both tweens last one second; the rotation tween interpolates the local quaternion toward
        /// the given Euler angles.
        /// </summary>
        private void TweenTo(Vector3 targetPosition, Vector3 targetRotation)
        {
            if (_customizationSlotPositions != null)
            {
                _customizationSlotPositions.KillMainCameraTweeners();
            }
            _tweener = DOTween.To(() => DefaultCamera.position, (x) => DefaultCamera.position = x, targetPosition, 1);
            _tweenerRotation = DOTween.To(() => DefaultCamera.localRotation, (x) => DefaultCamera.localRotation = x, targetRotation, 1f);
        }

        void OnDestroy()
        {
            KillTweens();
            // Unsubscribing stops the module from calling back into a destroyed component.
            _customizationModule.OnCustomizationChanged -= OnCustomizationChanged;
        }

        [ContextMenu("Head")]
        public void Head()
        {
            FocusOn(CustomizationPart.CustomizationPartHead);
         }

        [ContextMenu("Body")]
        public void Body()
        {
            FocusOn(CustomizationPart.CustomizationPartBody);
        }

        [ContextMenu("Legs")]
        public void Legs()
        {
            FocusOn(CustomizationPart.CustomizationPartLegs);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            OnFreeCameraActivated();
        }
    }
}
