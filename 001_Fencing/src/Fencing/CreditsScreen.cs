/*
 * Scrolls a credits list and then closes itself. Each frame it lowers _root's anchored y by _speed
 * units per second and closes through Gui once the distance moved passes the far edge of the last
 * child. A click closes it at once.
 */
using PestelLib.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Fencing
{
    public class CreditsScreen : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField]
        private RectTransform _root;
        [SerializeField]
        private float _speed;
        [Dependency]
        private Gui _gui;

        private RectTransform _lastChild;
        
        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            // Needs at least one child under _root.
            _lastChild = (RectTransform)_root.GetChild(_root.childCount - 1);
        }

        private void OnEnable()
        {
            // Each opening starts again from the top.
            _root.anchoredPosition = Vector2.zero;
        }

        private void Update()
        {
            // Example: with the last child at y -900, height 100 and _speed 50, it closes after
            // more than 1000 units, about 20 seconds; clearing enabled makes Close run only once.
            if (Mathf.Abs(_root.anchoredPosition.y) > Mathf.Abs(_lastChild.anchoredPosition.y) + _lastChild.rect.height)
            {
                enabled = false;
                _gui.Close(this.gameObject);
            }
            else
            {
                var position = _root.anchoredPosition;
                position.y -= _speed * Time.deltaTime;
                _root.anchoredPosition = position;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _gui.Close(this.gameObject);
        }   
    }
}
