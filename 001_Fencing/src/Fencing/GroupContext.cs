using UiData;

namespace Fencing
{
	/// <summary>
	/// View model for a style group in the locker: its styles, experience, quest and unlock flags.
	/// </summary>
	public class GroupContext : Context
	{
		/// <summary>
		/// Plain field, not observable; changing it does not notify bindings.
		/// </summary>
		public string Id;
		private readonly Property<string> _privateNameProperty = new Property<string> ();
		/// <summary>
		/// Styles in this group, each a StyleContext.
		/// </summary>
		private readonly Collection<StyleContext> _privateStyles = new Collection<StyleContext> ();
		/// <summary>
		/// Current experience of the group.
		/// </summary>
		private readonly Property<int> _privateCurrentExpProperty = new Property<int>();
		/// <summary>
		/// Public so bindings can observe the locker as a nested context.
		/// </summary>
		public readonly VariableContext<LockerContext> LockerEzVariableContext = new VariableContext<LockerContext>();
		/// <summary>
		/// Public so bindings can observe the quest as a nested context.
		/// </summary>
		public readonly VariableContext<QuestContext> QuestEzVariableContext = new VariableContext<QuestContext>();
		/// <summary>
		/// Whether the group has a quest.
		/// </summary>
		private readonly Property<bool> _privateHasQuestProperty = new Property<bool>();
		/// <summary>
		/// Whether an animation unlock applies.
		/// </summary>
		private readonly Property<bool> _privateAnimUnlockProperty = new Property<bool>();
		/// <summary>
		/// Whether a particles unlock applies.
		/// </summary>
		private readonly Property<bool> _privateParticlesUnlockProperty = new Property<bool>();
		/// <summary>
		/// Whether the group is marked new.
		/// </summary>
		private readonly Property<bool> _privateIsNewProperty = new Property<bool>();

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
		/// Observable property Styles.
		/// </summary>
		public Collection<StyleContext> Styles {
			get { return _privateStyles; }
		}

		/// <summary>
		/// Observable property CurrentExp.
		/// </summary>
		public Property<int> CurrentExpProperty {
			get { return _privateCurrentExpProperty; }
		}

		/// <summary>
		/// Observable value of the property CurrentExp.
		/// </summary>
		/// <value>Observable int.</value>
		public int CurrentExp {
			get
			{
				return CurrentExpProperty.GetValue ();
			}
			 set
			{
				CurrentExpProperty.SetValue (value);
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
		/// Observable variable Quest.
		/// </summary>
		public QuestContext Quest {
			get { return QuestEzVariableContext.Value; }
			set { QuestEzVariableContext.Value = value; }
		}

		/// <summary>
		/// Observable property HasQuest.
		/// </summary>
		public Property<bool> HasQuestProperty {
			get { return _privateHasQuestProperty; }
		}

		/// <summary>
		/// Observable value of the property HasQuest.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool HasQuest {
			get
			{
				return HasQuestProperty.GetValue ();
			}
			 set
			{
				HasQuestProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property AnimUnlock.
		/// </summary>
		public Property<bool> AnimUnlockProperty {
			get { return _privateAnimUnlockProperty; }
		}

		/// <summary>
		/// Observable value of the property AnimUnlock.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool AnimUnlock {
			get
			{
				return AnimUnlockProperty.GetValue ();
			}
			 set
			{
				AnimUnlockProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property ParticlesUnlock.
		/// </summary>
		public Property<bool> ParticlesUnlockProperty {
			get { return _privateParticlesUnlockProperty; }
		}

		/// <summary>
		/// Observable value of the property ParticlesUnlock.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool ParticlesUnlock {
			get
			{
				return ParticlesUnlockProperty.GetValue ();
			}
			 set
			{
				ParticlesUnlockProperty.SetValue (value);
			}
		}

		/// <summary>
		/// Observable property IsNew.
		/// </summary>
		public Property<bool> IsNewProperty {
			get { return _privateIsNewProperty; }
		}

		/// <summary>
		/// Observable value of the property IsNew.
		/// </summary>
		/// <value>Observable bool.</value>
		public bool IsNew {
			get
			{
				return IsNewProperty.GetValue ();
			}
			 set
			{
				IsNewProperty.SetValue (value);
			}
		}
	}
}
