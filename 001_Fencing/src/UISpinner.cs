/*
 * Spins this transform toward _toAngle forever at a constant linear rate. One loop takes _speed
 * seconds, so larger values spin slower.
 */
using DG.Tweening;
using UnityEngine;

public class UISpinner : MonoBehaviour
{
    [SerializeField]
    private float _speed;
    
    [SerializeField]
    private Vector3 _toAngle;

    private void Start()
    {
        transform.DOLocalRotate(_toAngle, _speed, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
    }
}
