/*
 * Holds bindable state for an energy screen: three energy sub-contexts and three integer refill
 * costs. Each sub-context sits in its own VariableContext, which starts out holding null, and each
 * cost sits in a Property<int>. The public accessors read and write straight through to that
 * storage, so assigning Energy and reading EnergyEzVariableContext.Value give the same object.
 * Model is fixed by the constructor and cannot be reassigned afterwards.
 */
using UiData;

namespace Fencing
{
    public class EnergyScreenContext : Context, IModelReference
    {
        /// <summary>
        /// Starts as null, so Energy returns null until some caller assigns it; the same holds for
        /// the PVP and MK contexts below.
        /// </summary>
        public readonly VariableContext<EnergyContext> EnergyEzVariableContext = new VariableContext<EnergyContext>(null);
        public readonly VariableContext<EnergyContext> EnergyPVPEzVariableContext = new VariableContext<EnergyContext>(null);
        public readonly VariableContext<EnergyContext> EnergyMKEzVariableContext = new VariableContext<EnergyContext>(null);
        private readonly Property<int> _privateRefillCostProperty = new Property<int>();
        private readonly Property<int> _privateRefillCostPVPProperty = new Property<int>();
        private readonly Property<int> _privateMkRefillCost = new Property<int>();
        
        public EnergyScreenContext(object model)
        {
            Model = model;
        }
        
        public EnergyContext Energy
        {
            get => EnergyEzVariableContext.Value;
            set => EnergyEzVariableContext.Value = value;
        }
        
        public EnergyContext EnergyPVP
        {
            get => EnergyPVPEzVariableContext.Value;
            set => EnergyPVPEzVariableContext.Value = value;
        }
        
        public EnergyContext EnergyMK
        {
            get => EnergyMKEzVariableContext.Value;
            set => EnergyMKEzVariableContext.Value = value;
        }
        
        /// <summary>
        /// The Property itself is exposed next to the int accessor, so a binding can hold the
        /// Property while code uses RefillCost; both reach the same stored value, as do the PVP and
        /// MK pairs below.
        /// </summary>
        public Property<int> RefillCostProperty
        {
            get { return _privateRefillCostProperty; }
        }
        
        public int RefillCost
        {
            get { return RefillCostProperty.GetValue(); }
            set { RefillCostProperty.SetValue(value); }
        }

        
        public Property<int> RefillCostPVPProperty
        {
            get { return _privateRefillCostPVPProperty; }
        }
        
        public int RefillCostPVP
        {
            get { return RefillCostPVPProperty.GetValue(); }
            set { RefillCostPVPProperty.SetValue(value); }
        }

        public Property<int> MkRefillCostProperty
        {
            get { return _privateMkRefillCost; }
        }
        
        public int MkRefillCost
        {
            get { return MkRefillCostProperty.GetValue(); }
            set { MkRefillCostProperty.SetValue(value); }
        }

        
        public object Model { get; private set; }
    }
}
