/*
 * Holds three currency balances, Ingame, Real and TowerMoney, as observable UiData properties.
 * Each typed accessor reads or writes the private Property object that its matching Property
 * getter exposes. Unlike the energy, locker and property contexts, it has no Model reference back
 * to a filling object.
 */
namespace Fencing
{
	public class MoneyContext : UiData.Context
	{
		public UiData.Property<int> IngameProperty
		{
			get
			{
				return this._privateIngameProperty;
			}
		}

		public int Ingame
		{
			get
			{
				return this.IngameProperty.GetValue();
			}
			set
			{
				this.IngameProperty.SetValue(value);
			}
		}

		public UiData.Property<int> RealProperty
		{
			get
			{
				return this._privateRealProperty;
			}
		}

		public int Real
		{
			get
			{
				return this.RealProperty.GetValue();
			}
			set
			{
				this.RealProperty.SetValue(value);
			}
		}

		public UiData.Property<int> TowerMoneyProperty
		{
			get
			{
				return this._privateTowerMoneyProperty;
			}
		}

		public int TowerMoney
		{
			get
			{
				return this.TowerMoneyProperty.GetValue();
			}
			set
			{
				this.TowerMoneyProperty.SetValue(value);
			}
		}

		private readonly UiData.Property<int> _privateIngameProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<int> _privateRealProperty = new UiData.Property<int>(false);

		private readonly UiData.Property<int> _privateTowerMoneyProperty = new UiData.Property<int>(false);
	}
}
