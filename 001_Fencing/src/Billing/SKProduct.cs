/*
 * Holds store data for a product and converts explicitly into a MarketProduct, copying the price
 * text, identifier, title, description and currency code.
 */
namespace Billing
{
    public class SKProduct
    {
        public float price;
        public string productIdentifier;
        public string localizedTitle;
        public string localizedDescription;
        public string priceAsString;
        public string priceCurrencyCode;

        /// <summary>
        /// The numeric price is not copied, and price_amount_micros and type stay null.
        /// </summary>
        public static explicit operator MarketProduct(SKProduct skProduct)
        {
            return new MarketProduct
            {
                price = skProduct.priceAsString,
                sku = skProduct.productIdentifier,
                title = skProduct.localizedTitle,
                description = skProduct.localizedDescription,
                price_currency_code = skProduct.priceCurrencyCode,
            };
        }
    }
}
