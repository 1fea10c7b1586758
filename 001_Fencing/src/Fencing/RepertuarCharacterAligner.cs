/*
 * Keeps the object at the x and y it had in Start and lets only the Animator's root z position
 * move it, whenever OnAnimatorMove runs.
 */
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class RepertuarCharacterAligner : MonoBehaviour
    {
        private Vector3 _initialPosition;
        [Dependency]
        private Animator _animator;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            _initialPosition = transform.position;
        }

        private void OnAnimatorMove()
        {
            transform.position = new Vector3(_initialPosition.x, _initialPosition.y, _animator.rootPosition.z);
        }
    }
}
