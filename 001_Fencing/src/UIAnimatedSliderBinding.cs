/*
 * Animates a UI slider toward the bound value instead of jumping to it. SetValue stores a clamped
 * target, and Update moves the slider toward it by Speed per second, snapping at the end and
 * reporting arrival through an optional bool property resolved in Bind. The first value received
 * is applied at once, with no animation. A value that matches ResetValue and differs from the
 * current target first drops the slider to 0, so it refills from empty.
 */
using UiData;
using UnityEngine;
using UnityEngine.UI;

public class UIAnimatedSliderBinding : UISliderBinding
{
    /// <summary>
    /// Compared as a float with each incoming value using Mathf.Approximately.
    /// </summary>
    public int ResetValue;
    [SerializeField]
    public float Speed = 0.3f;

    [SerializeField]
    public string IsTargetValueReachedPath;
    
    [SerializeField]
    public bool InstantReset;

    private float targetValue;
    private bool _isFirstValueSet;

    private UiData.Property<bool> _isTargetValueReachedProperty;

    public float TargetValue 
    {
        get { return targetValue; }
    }

    public float Value
    {
        get { return _UiSliderReceiver.value; }
    }

    protected override void Bind()
    {
        base.Bind();

        var dataContext = GetContext(IsTargetValueReachedPath);
        // Resolved under IsTargetValueReachedPath; SetTargetValueReachedBool skips the write while
        // this stays null.
        _isTargetValueReachedProperty = dataContext.FindProperty<bool>(IsTargetValueReachedPath, this);
    }
    
    private void Update()
    {
        if (_UiSliderReceiver != null && !Mathf.Approximately(_UiSliderReceiver.value, targetValue))
        {
            if (_UiSliderReceiver.value < targetValue)
            {
                _UiSliderReceiver.value += (Speed * Time.deltaTime);
                // A step can pass the target, for example 0.95 plus 0.06 gives 1.01, so the value
                // is pinned to the target and arrival is reported once.
                if (_UiSliderReceiver.value >= targetValue)
                {
                    _UiSliderReceiver.value = targetValue;
                    SetTargetValueReachedBool(true);
                }
            }
            else
            {
                if (InstantReset)
                {
                    _UiSliderReceiver.value = targetValue;
                }
                else
                {
                    _UiSliderReceiver.value -= (Speed * Time.deltaTime);
                    if (_UiSliderReceiver.value <= targetValue)
                    {
                        _UiSliderReceiver.value = targetValue;
                        SetTargetValueReachedBool(true);
                    }
                }
            }
        }
    }

    protected override void SetValue(double val)
    {
        if (!_isFirstValueSet)
        {
            _isFirstValueSet = true;
            if (_UiSliderReceiver != null)
            {
                _UiSliderReceiver.value = (float)val;
                SetTargetValueReachedBool(false);
            }
        }
        
        // A reset value that is not already the target sends the slider to 0 and clears the
        // reached flag, so the slider then animates up from empty.
        if (!Mathf.Approximately((float)val, targetValue) && Mathf.Approximately((float)val, ResetValue))
        {
            if (_UiSliderReceiver != null)
            {
                _UiSliderReceiver.value = 0F;
                SetTargetValueReachedBool(false);
            }
        }
        
        // The target is kept in 0..1, so an input of 1.5 animates only to 1.
        targetValue = Mathf.Clamp01((float)val);
    }

    private void SetTargetValueReachedBool(bool isReached)
    {
        if (_isTargetValueReachedProperty != null)
        {
            _isTargetValueReachedProperty.SetValue(isReached);
        }
    }
}
