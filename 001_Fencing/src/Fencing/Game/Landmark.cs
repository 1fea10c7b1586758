using System;
using UnityEngine;

namespace Fencing
{
    /// <summary>
    /// A point on the piste that a tutorial step sends the fighter to. It watches the fighter:
    /// OnLandmarkEnter and OnLandmarkExit when the fighter comes within reach of it or leaves, and
    /// OnTargetSideChanged with the side it lies on, seen along the fighter's forward direction
    /// (1 ahead, -1 behind, 0 within reach).
    /// </summary>
    public class Landmark : MonoBehaviour
    {
        [SerializeField]
        private float _reach = 0.15f;

        private Transform _fighter;
        private int _side;

        public event Action OnLandmarkEnter = () => { };

        public event Action OnLandmarkExit = () => { };

        public event Action<int> OnTargetSideChanged = x => { };

        public void Init(Transform fighter)
        {
            _fighter = fighter;
            _side = GetTargetSide();
        }

        public int GetTargetSide()
        {
            var along = Vector3.Dot(transform.position - _fighter.position, _fighter.forward);
            return Mathf.Abs(along) <= _reach ? 0 : (int)Mathf.Sign(along);
        }

        public void Hide()
        {
            Destroy(gameObject);
        }

        private void Update()
        {
            var side = GetTargetSide();
            if (side == _side)
            {
                return;
            }
            var previous = _side;
            _side = side;
            if (side == 0)
            {
                OnLandmarkEnter();
            }
            else if (previous == 0)
            {
                OnLandmarkExit();
            }
            OnTargetSideChanged(side);
        }
    }
}
