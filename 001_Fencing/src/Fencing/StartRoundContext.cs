using UiData;

namespace Fencing
{
	/// <summary>
	/// View model shared by the round and battle start overlays.
	/// </summary>
	public class StartRoundContext : Context
	{
		/// <summary>
		/// 1 based round number for display.
		/// </summary>
		private readonly Property<int> _privateRoundNumProperty = new Property<int> ();
		/// <summary>
		/// Bound to show the overlay as paused; set by StartBattleScreen.Suspend.
		/// </summary>
		private readonly Property<bool> _privateIsSuspendedProperty = new Property<bool> ();
	    /// <summary>
	    /// Set by StartRoundScreen so tutorial rounds can show different content.
	    /// </summary>
	    private readonly Property<bool> _privateIsTutorialProperty = new Property<bool>();

		/// <summary>
		/// Observable property RoundNum.
		/// </summary>
		public Property<int> RoundNumProperty {
			get { return _privateRoundNumProperty; }
		}

		/// <summary>
		/// Observable value of the property RoundNum.
		/// </summary>
		/// <value>Observable int.</value>
		public int RoundNum {
			get
			{
				return RoundNumProperty.GetValue ();
			}
			 set
			{
				RoundNumProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property IsSuspended.
		/// </summary>
		public Property<bool> IsSuspendedProperty {
			get { return _privateIsSuspendedProperty; }
		}

		/// <summary>
		/// Observable value of the property IsSuspended.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool IsSuspended {
			get
			{
				return IsSuspendedProperty.GetValue ();
			}
			 set
			{
				IsSuspendedProperty.SetValue (value);
			}
		}

	    /// <summary>
	    /// Observable property IsTutorial.
	    /// </summary>
	    public Property<bool> IsTutorialProperty
	    {
	        get { return _privateIsTutorialProperty; }
	    }

	    /// <summary>
	    /// Observable value of the property IsTutorial.
	    /// </summary>
	    /// <value>Observable bool.</value>
	    public bool IsTutorial
	    {
	        get
	        {
	            return IsTutorialProperty.GetValue();
	        }
	        set
	        {
	            IsTutorialProperty.SetValue(value);
	        }
	    }

    }
}
