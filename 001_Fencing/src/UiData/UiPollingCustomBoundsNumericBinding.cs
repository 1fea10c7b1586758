using System;
using System.Globalization;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Shows a numeric property on a view as a value in 0..1, where Min maps to 0 and Max to 1,
    /// e.g. Min 0, Max 200 and a value of 50 give 0.25. The view is read every frame, and when the
    /// direction lets the view write back, a change made on the view (a dragged slider) is mapped
    /// back to Min..Max and stored in the property.
    /// </summary>
    [Serializable]
    public abstract class UiPollingCustomBoundsNumericBinding : UIBinding
    {
        public double Min = 0;

        public double Max = 1;

        private Property _property;

        private double _lastViewValue = double.NaN;

        protected abstract double GetValue();

        protected abstract void SetValue(double val);

        protected override void Bind()
        {
            base.Bind();
            _lastViewValue = double.NaN;
            var context = GetContext(Path);
            if (context == null)
            {
                return;
            }
            _property = context.FindProperty(Path, this);
            if (_property != null)
            {
                _property.OnChange += OnChange;
            }
        }

        protected override void Unbind()
        {
            base.Unbind();
            if (_property != null)
            {
                _property.OnChange -= OnChange;
                _property = null;
            }
        }

        protected override void OnChange()
        {
            base.OnChange();
            if (_property == null || !Direction.NeedsViewUpdate())
            {
                return;
            }
            var value = Convert.ToDouble(_property.GetRawValue(), CultureInfo.InvariantCulture);
            SetValue(Max == Min ? 0 : (value - Min) / (Max - Min));
            _lastViewValue = GetValue();
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            if (_property == null || !Direction.NeedsViewTracking())
            {
                return;
            }
            var viewValue = GetValue();
            if (Math.Abs(viewValue - _lastViewValue) < 1e-6)
            {
                return;
            }
            _lastViewValue = viewValue;
            var value = Min + viewValue * (Max - Min);
            _property.SetRawValue(Convert.ChangeType(value, _property.ValueType, CultureInfo.InvariantCulture));
        }
    }
}
