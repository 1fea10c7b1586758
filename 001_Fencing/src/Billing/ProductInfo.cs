/*
 * Plain pair of a product Id and its Price text.
 */
namespace Billing
{
    public class ProductInfo
    {
        public string Id;
        public string Price;
    }
}
