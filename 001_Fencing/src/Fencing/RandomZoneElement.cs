/*
 * A timed tap target. In Awake the outer circle gets a random size and a random shrink speed.
 * While in the Growing state it shrinks each frame toward the width it had in layout, then waits a
 * short window for a tap. A pointer down during that window gives success; running out of time
 * gives failure. The events report when waiting starts and how the attempt ended, and Freeze stops
 * all progress.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Fencing
{
    public class RandomZoneElement : MonoBehaviour, IPointerDownHandler
    {
        /// <summary>
        /// The events start with empty handlers, so raising them with no subscribers does not
        /// throw.
        /// </summary>
        public event Action OnSuccess = () => { };
        public event Action OnFailed = () =>  { };
        public event Action OnStartWaitingClick = () => { };
        [SerializeField] private float _minSize = 70f;
        [SerializeField] private float _maxSize = 125f;
        [SerializeField] private float _minSpeed = 1f;
        [SerializeField] private float _maxSpeed = 2f;
        [SerializeField] private float _timeToInteract = 0.1f;
        
        private float _targetSize;
        private float _speed;
        private float _focusedTimestamp;
        private ZoneState _state;

        [SerializeField] private Image _bigCircle;
        [SerializeField] private Image _centerFill;
        [SerializeField] private Image _mainCircle;
        [SerializeField] private Color _successColor;
        [SerializeField] private Color _failedColor;
        [SerializeField] private CompositeVFX _failedVfx;
        [SerializeField] private CompositeVFX _successVfx;

        private void Awake()
        {
            // The target is read before the resize below, so it is the layout width. For example,
            // with a target of 50, a size of 100 and a speed of 1.5, reaching the target takes
            // about 33 s.
            _targetSize = _bigCircle.rectTransform.rect.width;
            _speed = UnityEngine.Random.Range(_minSpeed, _maxSpeed);
            _centerFill.enabled = false;
            
            // If the random size comes out at or below the target, the first Update snaps the
            // circle to the target and starts waiting at once.
            var size = UnityEngine.Random.Range(_minSize, _maxSize);
            _bigCircle.rectTransform.sizeDelta = new Vector2(size, size);
        }
        
        private void Update()
        {
            switch (_state)
            {
                case ZoneState.Growing:
                    var oldSize = _bigCircle.rectTransform.sizeDelta.x;
                    // The speed is in UI units per second, scaled by the frame time.
                    var newSize = oldSize - _speed*Time.deltaTime;
                    _bigCircle.rectTransform.sizeDelta = new Vector2(newSize, newSize);
                    if (_bigCircle.rectTransform.sizeDelta.x <= _targetSize)
                    {
                        // The circle snaps to the exact target, so any overshoot from the last
                        // step is discarded.
                        _bigCircle.rectTransform.sizeDelta = new Vector2(_targetSize, _targetSize);
                        _focusedTimestamp = Time.time;
                        _centerFill.enabled = true;
                        _state = ZoneState.WaitingTap;
                        OnStartWaitingClick();
                    }

                    break;
                case ZoneState.WaitingTap:
                    // The window defaults to 0.1 s after focus; once it passes, the tap is counted
                    // as missed.
                    if (TimeFromFocus > _timeToInteract)
                    {
                        // SetFailed is public and does not raise OnFailed itself, so the timeout
                        // path raises the event here.
                        SetFailed();
                        OnFailed();
                    }

                    break;
                case ZoneState.Success:
                    break;
                case ZoneState.Failed:
                    break;
            }
        }

        private float TimeFromFocus
        {
            get { return Time.time - _focusedTimestamp; }
        }

        /// <summary>
        /// Update has no Frozen case and OnPointerDown ignores it, so a frozen zone does not change
        /// again.
        /// </summary>
        public void Freeze()
        {
            _state = ZoneState.Frozen;
        }

        public void SetFailed()
        {
            _state = ZoneState.Failed;
            _centerFill.color = _failedColor;
            _mainCircle.color = _failedColor;
            _failedVfx.Play();
        }

        private enum ZoneState
        {
            Growing,
            WaitingTap,
            Success,
            Failed,
            Frozen
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            // Taps are accepted only while waiting. The state then changes to Success, so a second
            // tap is ignored.
            if (_state != ZoneState.WaitingTap)
                return;
            
            _state = ZoneState.Success;
            _centerFill.color = _successColor;
            _mainCircle.color = _successColor;
            _successVfx.Play();
            OnSuccess();
        }
    }
}
