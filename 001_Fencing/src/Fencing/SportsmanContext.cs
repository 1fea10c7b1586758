/*
 * Holds the display data for one sportsman as a plain data view model: points, maximum points,
 * name, a nested focus context and a focus-tutorial flag. Each value lives in a Property<T> that
 * the plain accessor reads and writes. HUDScreen places the player's and opponent's instances into
 * HUDContext and reads IsInFocusTutorial when deciding whether concentration is complete.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// Just a context ... no view requires scripting behaviour
    /// </summary>
    public class SportsmanContext :
    Context // use simple context for pure data view model
    {
        /// <summary>
        /// Points and MaxPoints are stored separately; nothing here keeps Points within MaxPoints.
        /// </summary>
        private readonly Property<int> _privatePointsProperty = new Property<int>(false);
        public Property<int> PointsProperty
        {
            get { return _privatePointsProperty; }
        }
        public int Points
        {
            get
            {
                return PointsProperty.GetValue();
                }
            set
            {
                PointsProperty.SetValue(value);
            }
        }

        private readonly Property<int> _privateMaxPointsProperty = new Property<int>(false);
        public Property<int> MaxPointsProperty
        {
            get { return _privateMaxPointsProperty; }
        }
        public int MaxPoints
        {
            get
            {
                return MaxPointsProperty.GetValue();
            }
            set
            {
                MaxPointsProperty.SetValue(value);
            }
        }

        private readonly Property<string> _privateNameProperty = new Property<string>(false);
        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }
        public string Name
        {
            get
            {
                return NameProperty.GetValue();
            }
            set
            {
                NameProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Focus is null until a SportsmanFocusContext is assigned, so readers must handle a
        /// missing value.
        /// </summary>
        public readonly VariableContext<SportsmanFocusContext> FocusEzVariableContext = new VariableContext<SportsmanFocusContext>(null);
        public SportsmanFocusContext Focus
        {
            get { return FocusEzVariableContext.Value; }
            set{ FocusEzVariableContext.Value = value;}
        }

        /// <summary>
        /// Read by HUDScreen.Init as one of the conditions for IsConcentrationComplete.
        /// </summary>
        private readonly Property<bool> _privateIsInFocusTutorialProperty = new Property<bool>(false);
        public Property<bool> IsInFocusTutorialProperty
        {
            get { return _privateIsInFocusTutorialProperty; }
        }
        public bool IsInFocusTutorial
        {
            get
            {
                return IsInFocusTutorialProperty.GetValue();
                }
            set
            {
                IsInFocusTutorialProperty.SetValue(value);
            }
        }
    }
}
