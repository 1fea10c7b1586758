/*
 * Observable display state for one purchasable property: three prices, an owned flag and a name,
 * plus the model that fills it. Each value sits in a private UiData.Property behind a typed
 * accessor. PropertyModel passes itself as Model, copies the prices and Owned from the definition,
 * and sets Name only through its two-argument constructor.
 */
namespace Fencing
{
	public class PropertyContext : UiData.Context, UiData.IModelReference
	{
		public PropertyContext(object model)
		{
			this.Model = model;
		}

		public object Model { get; private set; }

		public UiData.Property<int> PriceIngameProperty
		{
			get
			{
				return this._privatePriceIngameProperty;
			}
		}

		/// <summary>
		/// The three prices are independent. PropertyModel's Buy checks each against its own
		/// balance, so a property can cost more than one currency at once.
		/// </summary>
		public int PriceIngame
		{
			get
			{
				return this.PriceIngameProperty.GetValue();
			}
			set
			{
				this.PriceIngameProperty.SetValue(value);
			}
		}

		public UiData.Property<int> PriceRealProperty
		{
			get
			{
				return this._privatePriceRealProperty;
			}
		}

		public int PriceReal
		{
			get
			{
				return this.PriceRealProperty.GetValue();
			}
			set
			{
				this.PriceRealProperty.SetValue(value);
			}
		}

		public UiData.Property<int> PriceTowerProperty
		{
			get
			{
				return this._privatePriceTowerProperty;
			}
		}

		public int PriceTower
		{
			get
			{
				return this.PriceTowerProperty.GetValue();
			}
			set
			{
				this.PriceTowerProperty.SetValue(value);
			}
		}

		public UiData.Property<bool> OwnedProperty
		{
			get
			{
				return this._privateOwnedProperty;
			}
		}

		public bool Owned
		{
			get
			{
				return this.OwnedProperty.GetValue();
			}
			set
			{
				this.OwnedProperty.SetValue(value);
			}
		}

		public UiData.Property<string> NameProperty
		{
			get
			{
				return this._privateNameProperty;
			}
		}

		public string Name
		{
			get
			{
				return this.NameProperty.GetValue();
			}
			set
			{
				this.NameProperty.SetValue(value);
			}
		}

		/// <summary>
		/// Id is a plain field, not an observable Property, so assigning it does not go through
		/// SetValue. PropertyModel sets it on every Update, including when no definition is found.
		/// </summary>
		public string Id;

		private readonly UiData.Property<int> _privatePriceIngameProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<int> _privatePriceRealProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<int> _privatePriceTowerProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<bool> _privateOwnedProperty = new UiData.Property<bool>(false);

		private readonly UiData.Property<string> _privateNameProperty = new UiData.Property<string>(false);
	}
}
