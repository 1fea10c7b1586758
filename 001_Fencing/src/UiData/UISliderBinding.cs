/*
 * Shows a bound numeric value on a Slider on the same object. By default it uses normalizedValue
 * in 0..1; with NotNormalized it scales the value by the inherited Max. GetValue reads the slider
 * back the same way and returns 0 when there is no Slider. Start launches a coroutine that calls
 * OnChange once after a short delay to push the bound value.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UiData
{
    [System.Serializable]
    public class UISliderBinding : UiPollingCustomBoundsNumericBinding
    {
        [SerializeField]
        private bool NotNormalized;

        protected Slider _UiSliderReceiver;

        public override void Awake()
        {
            base.Awake();
            _UiSliderReceiver = gameObject.GetComponent<Slider>();
        }

        public override void Start()
        {
            base.Start();
            StartCoroutine(Init());
        }

        private IEnumerator Init()
        {
            yield return new WaitForSeconds(0.01f);
            OnChange();
        }

        protected override double GetValue()
        {
            if (_UiSliderReceiver != null)
            {
                if (NotNormalized)
                {
                    return _UiSliderReceiver.value;
                }
                else
                {
                    return _UiSliderReceiver.normalizedValue;
                }
            }
            return 0.0;
        }

        protected override void SetValue(double val)
        {
            if (_UiSliderReceiver != null)
            {
                if (NotNormalized)
                {
                    // val is clamped to 0..1 and then scaled. With Max 10 and val 0.5, the value
                    // is set to 5 and maxValue to 9.
                    _UiSliderReceiver.value = Mathf.Clamp01((float)val) * (float)Max;
                    _UiSliderReceiver.maxValue = (float)Max - 1;
                }
                else
                {
                    // In normalized mode the clamped value is written straight to the slider, so
                    // 1.5 shows as 1 and -0.2 as 0.
                    _UiSliderReceiver.value = Mathf.Clamp01((float)val);
                }
            }
        }
    }
}
