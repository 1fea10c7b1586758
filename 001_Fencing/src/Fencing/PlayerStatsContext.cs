/*
 * View-model for the player stats bar. It holds five child contexts (money, standard energy, PVP
 * energy, rating and player) inside VariableContext wrappers, plus two observable scalar
 * properties: country id and whether the profile was visited. Each plain property reads and writes
 * through its wrapper, so bindings that observe the wrapper see every assignment. Model holds a
 * back-reference to the object that owns this view-model.
 */
using UiData;

namespace Fencing
{
    public class PlayerStatsContext : Context, IModelReference
    {
        /// <summary>
        /// Every wrapper starts out holding null, and the owner fills them in later. Bindings on
        /// these children must therefore cope with null until that happens.
        /// </summary>
        public readonly VariableContext<MoneyContext> MoneyEzVariableContext = new VariableContext<MoneyContext>(null);
        public readonly VariableContext<EnergyContext> EnergyEzVariableContext = new VariableContext<EnergyContext>(null);
        /// <summary>
        /// PVP energy uses the same EnergyContext type as standard energy but has its own wrapper,
        /// so the two are bound and replaced independently.
        /// </summary>
        public readonly VariableContext<EnergyContext> PVPEnergyEzVariableContext = new VariableContext<EnergyContext>(null);
        public readonly VariableContext<RatingContext> RatingEzVariableContext = new VariableContext<RatingContext>(null);
        public readonly VariableContext<SportsmanContext> PlayerEzVariableContext = new VariableContext<SportsmanContext>(null);

        public MoneyContext Money
        {
            get => MoneyEzVariableContext.Value;
            set => MoneyEzVariableContext.Value = value;
        }

        public EnergyContext Energy
        {
            get => EnergyEzVariableContext.Value;
            set => EnergyEzVariableContext.Value = value;
        }
        
        public EnergyContext PVPEnergy
        {
            get => PVPEnergyEzVariableContext.Value;
            set => PVPEnergyEzVariableContext.Value = value;
        }

        public RatingContext Rating
        {
            get => RatingEzVariableContext.Value;
            set => RatingEzVariableContext.Value = value;
        }

        public SportsmanContext Player
        {
            get => PlayerEzVariableContext.Value;
            set => PlayerEzVariableContext.Value = value;
        }
        
        /// <summary>
        /// This is the backing observable for CountryId; both the getter and the setter of
        /// CountryId go through it.
        /// </summary>
        private readonly Property<string> _privateCountryIdProperty = new Property<string>();
        public Property<string> CountryIdProperty
        {
            get => _privateCountryIdProperty;
        }

        public string CountryId
        {
            get => CountryIdProperty.GetValue();
            set => CountryIdProperty.SetValue(value);
        }

        private readonly Property<bool> _privateIsProfileVisitedProperty = new Property<bool>();
        public Property<bool> IsProfileVisitedProperty
        {
            get => _privateIsProfileVisitedProperty;
        }

        public bool IsProfileVisited
        {
            get => IsProfileVisitedProperty.GetValue();
            set => IsProfileVisitedProperty.SetValue(value);
        }

        /// <summary>
        /// Model is settable from outside; PlayerStatsScreen assigns itself here.
        /// </summary>
        public object Model { get; set; }
    }
}
