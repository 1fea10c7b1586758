using UiData;

namespace Fencing
{
    /// <summary>
    /// View model of the bank: the packs the store sells; its model is the BankScreen.
    /// </summary>
    public class BankContext : Context, IModelReference
    {
        private readonly Collection<BankProductContext> _privateProducts = new Collection<BankProductContext>();

        public BankContext(object model)
        {
            Model = model;
        }

        public object Model { get; private set; }

        public Collection<BankProductContext> Products
        {
            get { return _privateProducts; }
        }
    }
}
