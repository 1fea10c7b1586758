/*
 * Holds the data behind one sportsman's focus display: whether enough focus is gathered, its
 * relative value, two threshold values, the ability cost, and flags for enabling, tutorial mode
 * and showing an arrow. Every value sits in its own Property<T>, and each plain accessor only
 * reads or writes that property, with no checks or derived logic. Any link between the values,
 * such as IsEnough against RelativeValue and Threshold, has to be kept by whatever code writes
 * them, since nothing here computes one value from another.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// Just a context ... no view requires scripting behaviour
    /// </summary>
    public class SportsmanFocusContext :
    Context // use simple context for pure data view model
    {
        /// <summary>
        /// Stored, not derived: setting RelativeValue or Threshold leaves it unchanged.
        /// </summary>
        private readonly Property<bool> _privateIsEnoughProperty = new Property<bool>(false);
        public Property<bool> IsEnoughProperty
        {
            get { return _privateIsEnoughProperty; }
        }
        public bool IsEnough
        {
            get
            {
                return IsEnoughProperty.GetValue();
                }
            set
            {
                IsEnoughProperty.SetValue(value);
            }
        }

        /// <summary>
        /// No range is enforced; any float, including negatives or values above one, is stored as
        /// given.
        /// </summary>
        private readonly Property<float> _privateRelativeValueProperty = new Property<float>(false);
        public Property<float> RelativeValueProperty
        {
            get { return _privateRelativeValueProperty; }
        }
        public float RelativeValue
        {
            get
            {
                return RelativeValueProperty.GetValue();
                }
            set
            {
                RelativeValueProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Kept independently of Threshold; changing one does not update the other, so writers set
        /// both.
        /// </summary>
        private readonly Property<float> _privateInvertedThresholdProperty = new Property<float>(false);
        public Property<float> InvertedThresholdProperty
        {
            get { return _privateInvertedThresholdProperty; }
        }
        public float InvertedThreshold
        {
            get
            {
                return InvertedThresholdProperty.GetValue();
                }
            set
            {
                InvertedThresholdProperty.SetValue(value);
            }
        }

        private readonly Property<float> _privateThresholdProperty = new Property<float>(false);
        public Property<float> ThresholdProperty
        {
            get { return _privateThresholdProperty; }
        }
        public float Threshold
        {
            get
            {
                return ThresholdProperty.GetValue();
                }
            set
            {
                ThresholdProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Only stored here; nothing in this class compares it against RelativeValue or sets
        /// IsEnough from it.
        /// </summary>
        private readonly Property<float> _privateAbilityCostProperty = new Property<float>(false);
        public Property<float> AbilityCostProperty
        {
            get { return _privateAbilityCostProperty; }
        }
        public float AbilityCost
        {
            get
            {
                return AbilityCostProperty.GetValue();
                }
            set
            {
                AbilityCostProperty.SetValue(value);
            }
        }

        private readonly Property<bool> _privateIsEnabledProperty = new Property<bool>(false);
        public Property<bool> IsEnabledProperty
        {
            get { return _privateIsEnabledProperty; }
        }
        public bool IsEnabled
        {
            get
            {
                return IsEnabledProperty.GetValue();
                }
            set
            {
                IsEnabledProperty.SetValue(value);
            }
        }

        /// <summary>
        /// Separate from IsInFocusTutorial on SportsmanContext; this class does not link the two
        /// flags.
        /// </summary>
        private readonly Property<bool> _privateIsFocusTutorialProperty = new Property<bool>(false);
        public Property<bool> IsFocusTutorialProperty
        {
            get { return _privateIsFocusTutorialProperty; }
        }
        public bool IsFocusTutorial
        {
            get
            {
                return IsFocusTutorialProperty.GetValue();
                }
            set
            {
                IsFocusTutorialProperty.SetValue(value);
            }
        }

        private readonly Property<bool> _privateShowFocusArrowProperty = new Property<bool>(false);
        public Property<bool> ShowFocusArrowProperty
        {
            get { return _privateShowFocusArrowProperty; }
        }
        public bool ShowFocusArrow
        {
            get
            {
                return ShowFocusArrowProperty.GetValue();
                }
            set
            {
                ShowFocusArrowProperty.SetValue(value);
            }
        }
    }
}
