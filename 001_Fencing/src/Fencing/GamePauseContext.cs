/*
 * Pause screen view model with five observable values: exit allowed, debug UI, caption,
 * description and tutorial. Each is exposed twice: as its Property object for UI binding, and as a
 * plain value whose getter and setter go through GetValue and SetValue. Model holds any object;
 * the pause screen sets it to itself.
 */
using UiData;

namespace Fencing
{
    public class GamePauseContext : Context, IModelReference
    {
		private readonly Property<bool> _privateIsExitAllowedProperty = new Property<bool>(false);
		private readonly Property<bool> _privateIsDebugUIProperty = new Property<bool>(false);
		private readonly Property<string> _privateCaptionProperty = new Property<string>(false);
		private readonly Property<string> _privateDescriptionProperty = new Property<string>(false);
		private readonly Property<bool> _privateIsTutorialProperty = new Property<bool>(false);

		/// <summary>
		/// Stays null until the owner assigns it after construction.
		/// </summary>
		public object Model
        {
            get;
            set;
        }

		public Property<bool> IsExitAllowedProperty
		{
			get { return _privateIsExitAllowedProperty; }
		}

		public bool IsExitAllowed
		{
		    get { return IsExitAllowedProperty.GetValue(); }
		    
			set { IsExitAllowedProperty.SetValue(value); }
		}

		public Property<bool> IsDebugUIProperty
		{
			get { return _privateIsDebugUIProperty; }
		}

		public bool IsDebugUI
		{
		    get { return IsDebugUIProperty.GetValue(); }
		    
			set { IsDebugUIProperty.SetValue(value); }
		}

		public Property<string> CaptionProperty
		{
			get { return _privateCaptionProperty; }
		}

		public string Caption
		{
		    get { return CaptionProperty.GetValue(); }
		    
			set { CaptionProperty.SetValue(value); }
		}

		public Property<string> DescriptionProperty
		{
			get { return _privateDescriptionProperty; }
		}

		public string Description
		{
		    get { return DescriptionProperty.GetValue(); }
		    
			set { DescriptionProperty.SetValue(value); }
		}

		public Property<bool> IsTutorialProperty
		{
			get { return _privateIsTutorialProperty; }
		}

		public bool IsTutorial
		{
		    get { return IsTutorialProperty.GetValue(); }
		    
			set { IsTutorialProperty.SetValue(value); }
		}
	}
}
