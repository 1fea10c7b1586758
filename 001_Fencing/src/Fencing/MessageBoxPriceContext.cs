/*
 * Adds two bindable integers, MoneyType and Price, both starting at 0, to the message box
 * view-model. Each plain property reads and writes the Property object that its matching getter
 * returns for UI binding.
 */
namespace Fencing
{
	using S;

	public class MessageBoxPriceContext : MessageBoxContext
	{
		private readonly UiData.Property<int> _privateMoneyTypeProperty = new UiData.Property<int>(default(int));

		private readonly UiData.Property<int> _privatePriceProperty = new UiData.Property<int>(default(int));

		public MessageBoxPriceContext(object model) : base(model)
		{
		}

		public UiData.Property<int> MoneyTypeProperty
		{
			get
			{
				return this._privateMoneyTypeProperty;
			}
		}

		public int MoneyType
		{
			get
			{
				return this.MoneyTypeProperty.GetValue();
			}

			set
			{
				this.MoneyTypeProperty.SetValue(value);
			}
		}

		public UiData.Property<int> PriceProperty
		{
			get
			{
				return this._privatePriceProperty;
			}
		}

		public int Price
		{
			get
			{
				return this.PriceProperty.GetValue();
			}

			set
			{
				this.PriceProperty.SetValue(value);
			}
		}
	}
}
