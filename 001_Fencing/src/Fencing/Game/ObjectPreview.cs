/*
 * Models are kept in the order they were added, and only the one at the current index is switched
 * on. Zoom scales that model and stores its earlier scale so the scale can be restored. Each
 * frame, Update reads the left mouse button and its x position. A press records where it began.
 * Movement past a threshold turns the press into a drag that rotates the shown model around the
 * vertical axis. A release either ends the drag or, if there was none, reports a tap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// Shows one of the models added to it at a time and lets the player turn it by dragging
    /// (OnStartRotation and OnEndRotation frame a drag); a tap without a drag asks for a zoom
    /// (OnObjectZoomed). ToggleZoom enlarges the shown model; showing another model ends the zoom.
    /// Camera is the camera the preview is seen through.
    /// </summary>
    public class ObjectPreview : MonoBehaviour
    {
        [SerializeField]
        private float _degreesPerPixel = 0.5f;

        [SerializeField]
        private float _dragThreshold = 10f;

        [SerializeField]
        private float _zoomScale = 1.5f;

        private readonly List<Transform> _models = new List<Transform>();
        private int _index;
        /// <summary>
        /// This is the shown model's scale from before zooming. It only means something while
        /// IsZoomed is true, and it is written back when zoom ends.
        /// </summary>
        private Vector3 _unzoomedScale;
        private bool _pointerDown;
        private bool _rotating;
        private float _pressX;
        private float _lastX;

        public event Action OnStartRotation = () => { };

        public event Action OnEndRotation = () => { };

        public event Action OnObjectZoomed = () => { };

        public Camera Camera { get; set; }

        public bool IsZoomed { get; private set; }

        public void AddModel(Transform model)
        {
            _models.Add(model);
        }

        public void ShowIndex(int index)
        {
            // Zoom ends before the index changes, so the old model gets its own scale back and the
            // next model is never handed that scale.
            SetZoom(false);
            _index = index;
            for (var i = 0; i < _models.Count; i++)
            {
                if (_models[i] != null)
                {
                    _models[i].gameObject.SetActive(i == index);
                }
            }
        }

        public void ToggleZoom()
        {
            SetZoom(!IsZoomed);
        }

        private Transform Shown
        {
            // An index outside the list gives null, as does the starting index 0 while no models
            // have been added. The zoom and rotation code skip a null model.
            get { return _index >= 0 && _index < _models.Count ? _models[_index] : null; }
        }

        private void SetZoom(bool zoomed)
        {
            var shown = Shown;
            // If the requested state is already set, or no model is shown, no scale changes.
            // IsZoomed then ends up false whenever no model is shown.
            if (zoomed == IsZoomed || shown == null)
            {
                IsZoomed = zoomed && shown != null;
                return;
            }
            if (zoomed)
            {
                _unzoomedScale = shown.localScale;
                shown.localScale = _unzoomedScale * _zoomScale;
            }
            else
            {
                shown.localScale = _unzoomedScale;
            }
            IsZoomed = zoomed;
        }

        private void Update()
        {
            var x = Input.mousePosition.x;
            if (Input.GetMouseButtonDown(0))
            {
                _pointerDown = true;
                _pressX = _lastX = x;
            }
            else if (_pointerDown && Input.GetMouseButton(0))
            {
                // With a threshold of 10, a press at x=100 only starts rotating once x goes past
                // 110 or below 90. Smaller movements still count as a tap on release.
                if (!_rotating && Mathf.Abs(x - _pressX) > _dragThreshold)
                {
                    _rotating = true;
                    OnStartRotation();
                }
                if (_rotating && Shown != null)
                {
                    // Rotation follows the movement since the last frame. For example, moving 20
                    // pixels right turns the model by (0 − 20) × 0.5 = −10 degrees.
                    Shown.RotateAround(Shown.position, Vector3.up, (_lastX - x) * _degreesPerPixel);
                }
                _lastX = x;
            }
            else if (_pointerDown)
            {
                _pointerDown = false;
                if (_rotating)
                {
                    _rotating = false;
                    OnEndRotation();
                }
                else
                {
                    // A release with no drag counts as a tap. The zoom itself is left to whoever
                    // handles OnObjectZoomed.
                    OnObjectZoomed();
                }
            }
        }
    }
}
