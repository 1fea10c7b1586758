/*
 * Holds one pack of the bank's list. BankScreen fills Id, Title and Price from each billing
 * product's sku, title and price. Each value sits in a Property<string>, exposed both as that
 * Property for binding and as a plain string that reads and writes through it.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// One pack of the bank as the store gives it: its store id, title and price text.
    /// </summary>
    public class BankProductContext : Context
    {
        private readonly Property<string> _privateIdProperty = new Property<string>();
        private readonly Property<string> _privateTitleProperty = new Property<string>();
        private readonly Property<string> _privatePriceProperty = new Property<string>();

        public Property<string> IdProperty
        {
            get { return _privateIdProperty; }
        }

        /// <summary>
        /// This must stay the store's sku, since BankScreen.Buy passes the selected item's Id
        /// unchanged to the billing.
        /// </summary>
        public string Id
        {
            get { return IdProperty.GetValue(); }
            set { IdProperty.SetValue(value); }
        }

        public Property<string> TitleProperty
        {
            get { return _privateTitleProperty; }
        }

        public string Title
        {
            get { return TitleProperty.GetValue(); }
            set { TitleProperty.SetValue(value); }
        }

        public Property<string> PriceProperty
        {
            get { return _privatePriceProperty; }
        }

        public string Price
        {
            get { return PriceProperty.GetValue(); }
            set { PriceProperty.SetValue(value); }
        }
    }
}
