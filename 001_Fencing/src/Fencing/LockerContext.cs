/*
 * Observable display state for a lock: whether it is locked, a required level, whether the lock is
 * level-based, and a message. Each value lives in a private UiData.Property, and a typed accessor
 * reads and writes it. Model is fixed at construction; LockerModel passes itself, so the context
 * points back to the object that fills it.
 */
namespace Fencing
{
	public class LockerContext : UiData.Context, UiData.IModelReference
	{
		public LockerContext(object model)
		{
			this.Model = model;
		}

		public object Model { get; private set; }

		public UiData.Property<bool> LockedProperty
		{
			get
			{
				return this._privateLockedProperty;
			}
		}

		public bool Locked
		{
			get
			{
				return this.LockedProperty.GetValue();
			}
			set
			{
				this.LockedProperty.SetValue(value);
			}
		}

		public UiData.Property<int> LevelProperty
		{
			get
			{
				return this._privateLevelProperty;
			}
		}

		public int Level
		{
			get
			{
				return this.LevelProperty.GetValue();
			}
			set
			{
				this.LevelProperty.SetValue(value);
			}
		}

		public UiData.Property<bool> LockedByLevelProperty
		{
			get
			{
				return this._privateLockedByLevelProperty;
			}
		}

		/// <summary>
		/// LockedByLevel and Level are set by LockerModel only for a definition with a positive
		/// level, and LockerModel never resets them to false or zero.
		/// </summary>
		public bool LockedByLevel
		{
			get
			{
				return this.LockedByLevelProperty.GetValue();
			}
			set
			{
				this.LockedByLevelProperty.SetValue(value);
			}
		}

		public UiData.Property<string> MessageProperty
		{
			get
			{
				return this._privateMessageProperty;
			}
		}

		public string Message
		{
			get
			{
				return this.MessageProperty.GetValue();
			}
			set
			{
				this.MessageProperty.SetValue(value);
			}
		}

		private readonly UiData.Property<bool> _privateLockedProperty = new UiData.Property<bool>(false);

		private readonly UiData.Property<int> _privateLevelProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<bool> _privateLockedByLevelProperty = new UiData.Property<bool>(false);

		private readonly UiData.Property<string> _privateMessageProperty = new UiData.Property<string>(false);
	}
}
