/*
 * Tracks one energy pool per instance, chosen by the type given at construction, plus an
 * EnergyModule that routes energy commands to the matching pool in the context. The stored amount
 * is only the value at the last change; each read adds the whole refill periods passed since
 * LastSpentTimestamp, capped at the maximum. Writes go through SetAmount, which shifts the
 * timestamp so a partly finished period keeps its progress. Pools with no def or a maximum of zero
 * or less count as free: spending always succeeds and buying is refused.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// One energy pool (standard, PvP, tower, advertisement). The state keeps the amount at the
    /// last spending; one unit comes back every RefillSeconds of its EnergyDef up to MaxAmount.
    /// A pool whose def has no maximum is free.
    /// </summary>
    public class Energy : SharedLogicModule
    {
        private readonly EnergyType _type;

        public Energy(SharedLogicCore core, EnergyType type) : base(core)
        {
            _type = type;
        }

        public event Action<EnergyType> OnBuyEnergy = x => { };
        public event Action<EnergyType> OnBuyEnergyWithInapp = x => { };

        /// <summary>
        /// The definition is found by comparing its tag with the enum's name, so the tag has to
        /// spell that name exactly.
        /// </summary>
        private EnergyDef Def
        {
            get { return Defs.Energy.FirstOrDefault(x => x.EnergyTag == _type.ToString()); }
        }

        public bool IsEnergyFree
        {
            get { return Def == null || Def.MaxAmount <= 0; }
        }

        public int MaxEnergy
        {
            get { return Def != null ? Def.MaxAmount : 0; }
        }

        /// <summary>
        /// Creates the pool's state on first access, starting full at the current maximum; any type
        /// not listed shares the standard pool.
        /// </summary>
        private EnergyState Data
        {
            get
            {
                switch (_type)
                {
                    case EnergyType.EnergyTypePVP:
                        return State.PVPEnergy ?? (State.PVPEnergy = new EnergyState { Amount = MaxEnergy });
                    case EnergyType.EnergyTypeMK:
                        return State.MkEnergy ?? (State.MkEnergy = new EnergyState { Amount = MaxEnergy });
                    case EnergyType.EnergyTypeAdvertisement:
                        return State.AdvertisementEnergy ?? (State.AdvertisementEnergy = new EnergyState { Amount = MaxEnergy });
                    default:
                        return State.Energy ?? (State.Energy = new EnergyState { Amount = MaxEnergy });
                }
            }
        }

        private long RefillTicks
        {
            // No def, or a RefillSeconds of zero or less, counts as one second, so the division in
            // Amount never divides by zero.
            get { return Math.Max(1, Def != null ? Def.RefillSeconds : 1) * TimeSpan.TicksPerSecond; }
        }

        public int Amount(DateTime now)
        {
            return Amount(now.Ticks);
        }

        private int Amount(long now)
        {
            var data = Data;
            // An amount at or above the maximum is returned as stored and gains nothing from time.
            if (data.Amount >= MaxEnergy)
            {
                return data.Amount;
            }
            // Example: stored 3, maximum 5, 60 s refill, last spent 150 s ago: 150 / 60 = 2 whole
            // units, giving 5; after 200 s it would be 6, capped to 5. A timestamp in the future
            // counts as no time passed.
            var refilled = Math.Max(0, now - data.LastSpentTimestamp) / RefillTicks;
            return (int)Math.Min(MaxEnergy, data.Amount + refilled);
        }

        public bool Have(DateTime now, int amount)
        {
            return IsEnergyFree || Amount(now) >= amount;
        }

        public bool IsFullEnergy(DateTime now)
        {
            return Amount(now) >= MaxEnergy;
        }

        public bool IsNoAnyEnergy(DateTime now)
        {
            return !IsEnergyFree && Amount(now) <= 0;
        }

        public string TimeToRefillText(DateTime now)
        {
            if (IsEnergyFree || IsFullEnergy(now))
            {
                return string.Empty;
            }
            // Time left in the running period: with 60 s periods and 150 s passed, 150 % 60 = 30,
            // so 60 − 30 = 30 s, shown as "00:30".
            var left = TimeSpan.FromTicks(RefillTicks - Math.Max(0, now.Ticks - Data.LastSpentTimestamp) % RefillTicks);
            return string.Format("{0:D2}:{1:D2}", (int)left.TotalMinutes, left.Seconds);
        }

        /// <summary>Sets the amount as of the command's time; a refill under way keeps its progress.</summary>
        internal void SetAmount(int amount)
        {
            var data = Data;
            var current = Amount(Now);
            // From a full pool the refill clock starts at this command.
            if (current >= MaxEnergy)
            {
                data.LastSpentTimestamp = Now;
            }
            else
            {
                // Moves the timestamp forward by the units already refilled so the leftover time
                // survives. Example: maximum 10, stored 3, 150 s passed, 60 s periods: current 5,
                // timestamp moves 120 s, leaving 30 s toward the next unit.
                data.LastSpentTimestamp += (current - data.Amount) * RefillTicks;
            }
            data.Amount = amount;
        }

        internal bool Spend(int amount)
        {
            if (IsEnergyFree)
            {
                return true;
            }
            var current = Amount(Now);
            if (current < amount)
            {
                Refuse("CommandEnergySpend", "not enough " + _type + " energy");
                return false;
            }
            // Subtracts from the refilled amount, not the stored one.
            SetAmount(current - amount);
            return true;
        }

        internal void BuyFull()
        {
            if (IsEnergyFree || Amount(Now) >= MaxEnergy)
            {
                Refuse("CommandEnergyBuyFull", _type + " energy is full");
                return;
            }
            // RefillCost is charged in the second currency, real money.
            if (!Context.MoneyModule.Have(0, Def.RefillCost, 0))
            {
                Refuse("CommandEnergyBuyFull", "not enough money for " + _type + " energy");
                return;
            }
            // Spend reports whether bought money was used, which raises the extra in-app event.
            var inapp = Context.MoneyModule.Spend(0, Def.RefillCost, 0);
            SetAmount(MaxEnergy);
            OnBuyEnergy(_type);
            if (inapp)
            {
                OnBuyEnergyWithInapp(_type);
            }
        }

        internal void Add(int amount)
        {
            // The result never exceeds the maximum.
            SetAmount(Math.Min(MaxEnergy, Amount(Now) + amount));
        }

        /// <summary>
        /// Folds refilled units into the stored amount and restarts the clock, dropping any partial
        /// period.
        /// </summary>
        internal void ResetSpentTimestamp()
        {
            var current = Amount(Now);
            Data.Amount = current;
            Data.LastSpentTimestamp = Now;
        }
    }

    /// <summary>Applies the energy commands to the pool they name.</summary>
    public class EnergyModule : SharedLogicModule
    {
        public EnergyModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandEnergySpend>(x => Pool(x.EnergyType).Spend(x.Amount));
            Handle<CommandEnergyBuyFull>(x => Pool(x.EnergyType).BuyFull());
            // This command acts on the standard pool only.
            Handle<CommandResetEnergySpentTimestamp>(x => Context.Energy.ResetSpentTimestamp());
            Handle<CommandAdvertisementForMkEnergy>(x =>
            {
                // Trades one advertisement energy for one tower energy; when that spend is
                // refused, nothing is added.
                if (Context.AdvertisementEnergy.Spend(1))
                {
                    Context.MkEnergy.Add(1);
                }
            });
        }

        public Energy Pool(EnergyType type)
        {
            switch (type)
            {
                case EnergyType.EnergyTypePVP:
                    return Context.PVPEnergy;
                case EnergyType.EnergyTypeMK:
                    return Context.MkEnergy;
                case EnergyType.EnergyTypeAdvertisement:
                    return Context.AdvertisementEnergy;
                default:
                    return Context.Energy;
            }
        }
    }
}
