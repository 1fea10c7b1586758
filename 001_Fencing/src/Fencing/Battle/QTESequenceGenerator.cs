using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// The swipe-and-tap sequence: attack and defence elements spread evenly over the round's time.
    /// As the round's progress (0 to 1) passes an element it becomes active; the player must answer
    /// it with its kind before the next one comes, or it fails.
    /// </summary>
    public class QTESequenceGenerator : MonoBehaviour
    {
        /// <summary>
        /// Seconds of round time per element.
        /// </summary>
        [SerializeField]
        private float _elementInterval = 1.5f;

        private readonly List<Element> _elements = new List<Element>();
        private int _active = -1;

        public event Action<QTESequenceElementState, QTESequenceElementType> OnActionStateChanged = (s, t) => { };

        public void Init(SlideTapRound round)
        {
            _elements.Clear();
            _active = -1;
            var count = Mathf.Max(1, (int)(round.RoundTime / _elementInterval));
            for (var i = 0; i < count; i++)
            {
                var type = UnityEngine.Random.Range(0, 2) == 0 ? QTESequenceElementType.Attack : QTESequenceElementType.Defence;
                _elements.Add(new Element { Position = (i + 1f) / (count + 1f), Type = type, State = QTESequenceElementState.Await });
            }
        }

        public void Move(float progress)
        {
            while (_active + 1 < _elements.Count && _elements[_active + 1].Position <= progress)
            {
                if (_active >= 0 && _elements[_active].State == QTESequenceElementState.Active)
                {
                    SetState(_elements[_active], QTESequenceElementState.Failed);
                }
                _active++;
                SetState(_elements[_active], QTESequenceElementState.Active);
            }
        }

        /// <summary>
        /// True when the active element is of this kind: it is answered. A wrong kind leaves it
        /// waiting (the screen counts the mistake).
        /// </summary>
        public bool CheckActiveElement(QTESequenceElementType type)
        {
            if (_active < 0 || _elements[_active].State != QTESequenceElementState.Active || _elements[_active].Type != type)
            {
                return false;
            }
            SetState(_elements[_active], QTESequenceElementState.Success);
            return true;
        }

        private void SetState(Element element, QTESequenceElementState state)
        {
            element.State = state;
            OnActionStateChanged(state, element.Type);
        }

        private class Element
        {
            public float Position;
            public QTESequenceElementType Type;
            public QTESequenceElementState State;
        }
    }
}
