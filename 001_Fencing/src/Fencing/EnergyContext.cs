/*
 * Holds energy-related display values as observable UiData properties: three text fields
 * (description, type text, time to refill), three counters (amount, maximum, refill cost) and four
 * flags. Each value is stored only in its private Property object. The paired typed accessor reads
 * or writes it through GetValue and SetValue, so the Property getter and the typed accessor always
 * agree. Nothing here derives one value from another, so the code that fills the context must keep
 * the flags consistent with the counters.
 */
namespace Fencing
{
	public class EnergyContext : UiData.Context, UiData.IModelReference
	{
		private readonly UiData.Property<string> _privateDescriptionProperty = new UiData.Property<string>(false);

		private readonly UiData.Property<string> _privateTypeStringProperty = new UiData.Property<string>(false);

		private readonly UiData.Property<int> _privateAmountProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<int> _privateMaximumProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<string> _privateTimeToRefillProperty = new UiData.Property<string>(false);

		private readonly UiData.Property<bool> _privateIsFullEnergyProperty = new UiData.Property<bool>(false);

		private readonly UiData.Property<bool> _privateIsNoAnyEnergyProperty = new UiData.Property<bool>(false);

		private readonly UiData.Property<int> _privateRefillCostProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<bool> _privateIsEnergyFreeProperty = new UiData.Property<bool>(false);

		private readonly UiData.Property<bool> _privateIsTutorialProperty = new UiData.Property<bool>(false);

		/// <summary>
		/// Returns the Property object itself rather than its value. Description reads and writes
		/// this same object, so a value set through either path is seen by both.
		/// </summary>
		public UiData.Property<string> DescriptionProperty
		{
			get
			{
				return this._privateDescriptionProperty;
			}
		}

		public string Description
		{
			get
			{
				return this.DescriptionProperty.GetValue();
			}
			set
			{
				this.DescriptionProperty.SetValue(value);
			}
		}

		public UiData.Property<string> TypeStringProperty
		{
			get
			{
				return this._privateTypeStringProperty;
			}
		}

		public string TypeString
		{
			get
			{
				return this.TypeStringProperty.GetValue();
			}
			set
			{
				this.TypeStringProperty.SetValue(value);
			}
		}

		public UiData.Property<int> AmountProperty
		{
			get
			{
				return this._privateAmountProperty;
			}
		}

		/// <summary>
		/// Amount is not limited by Maximum or by zero here; any int is stored as given.
		/// </summary>
		public int Amount
		{
			get
			{
				return this.AmountProperty.GetValue();
			}
			set
			{
				this.AmountProperty.SetValue(value);
			}
		}

		public UiData.Property<int> MaximumProperty
		{
			get
			{
				return this._privateMaximumProperty;
			}
		}

		public int Maximum
		{
			get
			{
				return this.MaximumProperty.GetValue();
			}
			set
			{
				this.MaximumProperty.SetValue(value);
			}
		}

		public UiData.Property<string> TimeToRefillProperty
		{
			get
			{
				return this._privateTimeToRefillProperty;
			}
		}

		/// <summary>
		/// The refill time is held as ready-made text, so the code that sets it does any countdown
		/// formatting.
		/// </summary>
		public string TimeToRefill
		{
			get
			{
				return this.TimeToRefillProperty.GetValue();
			}
			set
			{
				this.TimeToRefillProperty.SetValue(value);
			}
		}

		public UiData.Property<bool> IsFullEnergyProperty
		{
			get
			{
				return this._privateIsFullEnergyProperty;
			}
		}

		/// <summary>
		/// IsFullEnergy is a separately stored flag, not computed from Amount and Maximum, so
		/// setting Amount does not change it.
		/// </summary>
		public bool IsFullEnergy
		{
			get
			{
				return this.IsFullEnergyProperty.GetValue();
			}
			set
			{
				this.IsFullEnergyProperty.SetValue(value);
			}
		}

		public UiData.Property<bool> IsNoAnyEnergyProperty
		{
			get
			{
				return this._privateIsNoAnyEnergyProperty;
			}
		}

		/// <summary>
		/// Like IsFullEnergy, this flag is set on its own and is not derived from Amount.
		/// </summary>
		public bool IsNoAnyEnergy
		{
			get
			{
				return this.IsNoAnyEnergyProperty.GetValue();
			}
			set
			{
				this.IsNoAnyEnergyProperty.SetValue(value);
			}
		}

		public UiData.Property<int> RefillCostProperty
		{
			get
			{
				return this._privateRefillCostProperty;
			}
		}

		public int RefillCost
		{
			get
			{
				return this.RefillCostProperty.GetValue();
			}
			set
			{
				this.RefillCostProperty.SetValue(value);
			}
		}

		public UiData.Property<bool> IsEnergyFreeProperty
		{
			get
			{
				return this._privateIsEnergyFreeProperty;
			}
		}

		public bool IsEnergyFree
		{
			get
			{
				return this.IsEnergyFreeProperty.GetValue();
			}
			set
			{
				this.IsEnergyFreeProperty.SetValue(value);
			}
		}

		public UiData.Property<bool> IsTutorialProperty
		{
			get
			{
				return this._privateIsTutorialProperty;
			}
		}

		public bool IsTutorial
		{
			get
			{
				return this.IsTutorialProperty.GetValue();
			}
			set
			{
				this.IsTutorialProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Unlike LockerContext and PropertyContext, Model has a public setter, so it can be
		/// assigned or replaced after construction. It is a plain auto-property, not an observable
		/// UiData.Property.
		/// </summary>
		public object Model { get; set; }
	}
}
