/*
 * Rotates Reciever around z to show a bound value in 0..1, animating toward each new value.
 * SetValue stores the clamped target. Update moves currentValue toward it at Speed units per
 * second and sets the angle by interpolating from MinAngle to MaxAngle. GetValue reports the
 * animated current value, not the target.
 */
using UnityEngine;

namespace UiData
{
    public class UIRotationAnimatedBinding : UiPollingCustomBoundsNumericBinding
    {
        [SerializeField]
        private bool InstantReset;                

        public float Speed = 360;
        public RectTransform Reciever;
        public float MinAngle;
        public float MaxAngle;
        public int ResetValue;

        private float targetAngle;
        private float targetValue;
        private float currentValue;
        private bool _isFirstValueSet;

        protected override double GetValue()
        {
            return currentValue;
        }

        protected override void SetValue(double val)
        {
            if (!_isFirstValueSet)
            {
                _isFirstValueSet = true;
                // The first value becomes current directly, so nothing animates in from zero.
                currentValue = (float)val;
            }        
            // A new value equal to ResetValue snaps currentValue to 0 and the rotation to MinAngle
            // before the target is stored. For example, with ResetValue 0 and a target of 0.8,
            // setting 0 jumps straight down. val is compared here before it is clamped.
            if (!Mathf.Approximately((float)val, targetValue) && Mathf.Approximately((float)val, ResetValue))
            {
                currentValue = 0;
                Reciever.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(MinAngle, MaxAngle, currentValue));            
            }

            targetValue = Mathf.Clamp01((float)val);
        }

        private void Update()
        {
            if (!Mathf.Approximately(currentValue, targetValue))
            {
                if (currentValue < targetValue)
                {
                    currentValue += Speed * Time.deltaTime;
                    
                    // Overshoot is cut back to the target, so the approach ends exactly on it and
                    // Update goes idle.
                    if (currentValue >= targetValue)
                    {
                        currentValue = targetValue;
                    }
                }
                else
                {
                    // With InstantReset, decreases jump straight to the target; increases always
                    // animate.
                    if (InstantReset)
                    {
                        currentValue = targetValue;
                    }
                    else
                    {
                        currentValue -= Speed * Time.deltaTime;
                        if (currentValue <= targetValue)
                        {
                            currentValue = targetValue;
                        }
                    }
                }

                // Mathf.Lerp clamps its t. With MinAngle -90 and MaxAngle 90, a currentValue of
                // 0.25 gives -45 degrees.
                Reciever.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(MinAngle, MaxAngle, currentValue));
            }
        }
    }
}
