using UiData;
using PestelLib.SharedLogic;
using S;
using PestelLib.SharedLogicClient;
using PestelLib.SharedLogic.Defs;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	/// <summary>
	/// View model for one style: its actions, experience range and lock state, with a command to
	/// make it active.
	/// </summary>
	public class StyleContext : Context
	{
		[Dependency]
		private CommandProcessor _commandProcessor;
		
		/// <summary>
		/// Plain field, not observable; SetActive sends this id.
		/// </summary>
		public string StyleId;
		private readonly Property<string> _privateNameProperty = new Property<string> ();
		private readonly Property<string> _privateDescriptionProperty = new Property<string> ();
		private readonly Collection<BattleActionContext> _privateActions = new Collection<BattleActionContext> ();
		private readonly Property<bool> _privateActivatedProperty = new Property<bool> ();
		/// <summary>
		/// Public so bindings can observe the locker as a nested context.
		/// </summary>
		public readonly VariableContext<LockerContext> LockerEzVariableContext = new VariableContext<LockerContext> ();
		/// <summary>
		/// Public so bindings can observe the property context as a nested context.
		/// </summary>
		public readonly VariableContext<PropertyContext> PropertyEzVariableContext = new VariableContext<PropertyContext> ();
		private readonly Property<bool> _privateInteractableProperty = new Property<bool>();
		/// <summary>
		/// Lower bound of the experience range for this style.
		/// </summary>
		private readonly Property<int> _privateMinExpProperty = new Property<int>();
		/// <summary>
		/// Upper bound of the experience range for this style.
		/// </summary>
		private readonly Property<int> _privateMaxExpProperty = new Property<int>();
		/// <summary>
		/// Current experience change for this style.
		/// </summary>
		private readonly Property<int> _privateCurrentDeltaExpProperty = new Property<int>();
		/// <summary>
		/// Total experience change for this style.
		/// </summary>
		private readonly Property<int> _privateTotalDeltaExpProperty = new Property<int>();
		private readonly Property<bool> _privateIsMaxExpProperty = new Property<bool>();
		private readonly Property<bool> _privateIsInProgressProperty = new Property<bool>();
		private readonly Property<bool> _privateLockedProperty = new Property<bool>();

		/// <summary>
		/// Injection happens in the constructor, so every new instance gets the command processor
		/// before SetActive can run.
		/// </summary>
		public StyleContext()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		/// <summary>
		/// Observable property Name.
		/// </summary>
		public Property<string> NameProperty {
			get { return _privateNameProperty; }
		}

		/// <summary>
		/// Observable value of the property Name.
		/// </summary>
		/// <value>Observable string.</value>
		public string Name {
			get
			{
				return NameProperty.GetValue ();
			}
			 set
			{
				NameProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property Description.
		/// </summary>
		public Property<string> DescriptionProperty {
			get { return _privateDescriptionProperty; }
		}

		/// <summary>
		/// Observable value of the property Description.
		/// </summary>
		/// <value>Observable string.</value>
		public string Description {
			get
			{
				return DescriptionProperty.GetValue ();
			}
			 set
			{
				DescriptionProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property Actions.
		/// </summary>
		public Collection<BattleActionContext> Actions {
			get { return _privateActions; }
		}

		/// <summary>
		/// Observable property Activated.
		/// </summary>
		public Property<bool> ActivatedProperty {
			get { return _privateActivatedProperty; }
		}

		/// <summary>
		/// Observable value of the property Activated.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool Activated {
			get
			{
				return ActivatedProperty.GetValue ();
			}
			 set
			{
				ActivatedProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable variable Locker.
		/// </summary>
		public LockerContext Locker {
			get { return LockerEzVariableContext.Value; }
			set { LockerEzVariableContext.Value = value; }
		}

		/// <summary>
		/// Observable variable Property.
		/// </summary>
		public PropertyContext Property {
			get { return PropertyEzVariableContext.Value; }
			set { PropertyEzVariableContext.Value = value; }
		}

		/// <summary>
		/// Observable property Interactable.
		/// </summary>
		public Property<bool> InteractableProperty {
			get { return _privateInteractableProperty; }
		}

		/// <summary>
		/// Observable value of the property Interactable.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool Interactable {
			get
			{
				return InteractableProperty.GetValue ();
			}
			 set
			{
				InteractableProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property MinExp.
		/// </summary>
		public Property<int> MinExpProperty {
			get { return _privateMinExpProperty; }
		}

		/// <summary>
		/// Observable value of the property MinExp.
		/// </summary>
		/// <value>Observable int.</value>
		public int MinExp {
			get
			{
				return MinExpProperty.GetValue ();
			}
			 set
			{
				MinExpProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property MaxExp.
		/// </summary>
		public Property<int> MaxExpProperty {
			get { return _privateMaxExpProperty; }
		}

		/// <summary>
		/// Observable value of the property MaxExp.
		/// </summary>
		/// <value>Observable int.</value>
		public int MaxExp {
			get
			{
				return MaxExpProperty.GetValue ();
			}
			 set
			{
				MaxExpProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property CurrentDeltaExp.
		/// </summary>
		public Property<int> CurrentDeltaExpProperty {
			get { return _privateCurrentDeltaExpProperty; }
		}

		/// <summary>
		/// Observable value of the property CurrentDeltaExp.
		/// </summary>
		/// <value>Observable int.</value>
		public int CurrentDeltaExp {
			get
			{
				return CurrentDeltaExpProperty.GetValue ();
			}
			 set
			{
				CurrentDeltaExpProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property TotalDeltaExp.
		/// </summary>
		public Property<int> TotalDeltaExpProperty {
			get { return _privateTotalDeltaExpProperty; }
		}

		/// <summary>
		/// Observable value of the property TotalDeltaExp.
		/// </summary>
		/// <value>Observable int.</value>
		public int TotalDeltaExp {
			get
			{
				return TotalDeltaExpProperty.GetValue ();
			}
			 set
			{
				TotalDeltaExpProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property IsMaxExp.
		/// </summary>
		public Property<bool> IsMaxExpProperty {
			get { return _privateIsMaxExpProperty; }
		}

		/// <summary>
		/// Observable value of the property IsMaxExp.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool IsMaxExp {
			get
			{
				return IsMaxExpProperty.GetValue ();
			}
			 set
			{
				IsMaxExpProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property IsInProgress.
		/// </summary>
		public Property<bool> IsInProgressProperty {
			get { return _privateIsInProgressProperty; }
		}

		/// <summary>
		/// Observable value of the property IsInProgress.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool IsInProgress {
			get
			{
				return IsInProgressProperty.GetValue ();
			}
			 set
			{
				IsInProgressProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property Locked.
		/// </summary>
		public Property<bool> LockedProperty {
			get { return _privateLockedProperty; }
		}

		/// <summary>
		/// Observable value of the property Locked.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool Locked {
			get
			{
				return LockedProperty.GetValue ();
			}
			 set
			{
				LockedProperty.SetValue (value);
			}
		}

		[BindableMethod]
		public void SetActive()
		{
			// Sends the current StyleId; a null or stale id goes to the command as it is.
			_commandProcessor.ExecuteCommand(new CommandSetStyle { StyleId = StyleId });
		}

		[BindableMethod]
		public void DeselectAction()
		{
			// Index -1 clears the selection in Actions.
			Actions.SelectItem(-1);
		}

		/// <summary>
		/// Reference to the model object that this context representing.
		/// </summary>
		public object Model { get; private set; }
	}
}
