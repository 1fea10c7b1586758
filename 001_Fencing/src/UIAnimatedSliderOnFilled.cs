/*
 * Shows the level-up object once the animated slider on the same GameObject has caught up with a
 * nonzero target, and hides it whenever the target is zero.
 */
using UiData;
using UnityEngine;

public class UIAnimatedSliderOnFilled : MonoBehaviour
{
    [SerializeField]
    private GameObject _levelUp;

    private UIAnimatedSliderBinding _slider;

    private void Start() 
    {
        // Update dereferences this every frame, so the GameObject must also carry a
        // UIAnimatedSliderBinding.
        _slider = GetComponent<UIAnimatedSliderBinding>();
        _levelUp.SetActive(false);
    }

    private void Update()
    {
        if (Mathf.Approximately(_slider.TargetValue, 0)) 
        {
            _levelUp.SetActive(false);
        } 
        else if (_slider.TargetValue - _slider.Value <= 0)
        {
            _levelUp.SetActive(true);
        }
    }
}
