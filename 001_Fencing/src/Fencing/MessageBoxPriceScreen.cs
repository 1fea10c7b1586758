/*
 * Price pop-up whose SetPrice writes the price and money type into the MessageBoxPriceContext made
 * by CreateContext.
 */
namespace Fencing
{
	using S;

	public class MessageBoxPriceScreen : MessageBoxScreen
	{
		protected override void CreateContext()
		{
			this._context = new MessageBoxPriceContext(this);
		}

		public void SetPrice(int price, int moneyType)
		{
			MessageBoxPriceContext context = (MessageBoxPriceContext)this._context;
			context.MoneyType = moneyType;
			context.Price = price;
		}
	}
}
