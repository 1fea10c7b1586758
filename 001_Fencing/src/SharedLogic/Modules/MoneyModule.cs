/*
 * Holds three balances and, for each, the part bought in the bank. Add credits earned money, with
 * ingame counted in player statistics; BuyMoney credits a bank pack to both the balance and its
 * bought part. Spend subtracts the prices and reports whether they reached into bought money,
 * which lets callers raise in-app events. Callers such as Energy.BuyFull test Have before calling
 * Spend.
 */
using System;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// The three currencies. The *Inapp fields of the state hold the part of each balance that was
    /// bought in the bank; spending takes earned money first.
    /// </summary>
    public class MoneyModule : SharedLogicModule
    {
        public MoneyModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandBuyMoney>(BuyMoney);
        }

        public event Action OnIngameChanged = () => { };
        public event Action OnRealChanged = () => { };
        public event Action OnTowerMoneyChanged = () => { };
        public event Action<MoneyType, int> OnBuyMoneyPackage = (t, a) => { };
        public event Action<MoneyType, int> OnSpentInapp = (t, a) => { };

        public int Ingame
        {
            get { return State.Ingame; }
        }

        public int Real
        {
            get { return State.Real; }
        }

        public int TowerMoney
        {
            get { return State.TowerMoney; }
        }

        /// <summary>
        /// All three amounts must be covered; pass 0 for a currency not needed.
        /// </summary>
        public bool Have(int ingame, int real, int tower)
        {
            return State.Ingame >= ingame && State.Real >= real && State.TowerMoney >= tower;
        }

        /// <summary>Earned money; counts into the player's total money statistics.</summary>
        public void Add(int ingame, int real, int tower)
        {
            // Zero amounts are skipped, so no event fires for an untouched currency; other amounts
            // are added as given.
            if (ingame != 0)
            {
                State.Ingame += ingame;
                Context.PlayerStatisticsModule.AddMoney(ingame);
                OnIngameChanged();
            }
            if (real != 0)
            {
                State.Real += real;
                OnRealChanged();
            }
            if (tower != 0)
            {
                State.TowerMoney += tower;
                OnTowerMoneyChanged();
            }
        }

        /// <summary>Takes the prices if all are there; returns whether inapp money was spent.</summary>
        public bool Spend(int ingame, int real, int tower)
        {
            bool inapp = false;
            if (ingame > 0)
            {
                // Earned money is balance minus the bought part. Example: balance 100, bought 30,
                // so 70 earned; a price of 90 takes the 70 and 20 bought, reported by
                // OnSpentInapp, and the result becomes true.
                inapp |= SpendInapp(MoneyType.MoneyTypeIngame, ingame, State.Ingame - State.IngameInapp);
                State.Ingame -= ingame;
                // Earned money goes first: after spending 90 of 100 the balance is 10 and the
                // bought part min(30, 10) = 10.
                State.IngameInapp = Math.Min(State.IngameInapp, State.Ingame);
                OnIngameChanged();
            }
            if (real > 0)
            {
                inapp |= SpendInapp(MoneyType.MoneyTypeReal, real, State.Real - State.RealInapp);
                State.Real -= real;
                State.RealInapp = Math.Min(State.RealInapp, State.Real);
                OnRealChanged();
            }
            if (tower > 0)
            {
                inapp |= SpendInapp(MoneyType.MoneyTower, tower, State.TowerMoney - State.TowerMoneInapp);
                State.TowerMoney -= tower;
                State.TowerMoneInapp = Math.Min(State.TowerMoneInapp, State.TowerMoney);
                OnTowerMoneyChanged();
            }
            return inapp;
        }

        /// <summary>
        /// Returns false when the earned part covers the whole price.
        /// </summary>
        private bool SpendInapp(MoneyType type, int price, int earned)
        {
            if (price <= earned)
            {
                return false;
            }
            OnSpentInapp(type, price - earned);
            return true;
        }

        /// <summary>A bank pack paid in the store: its money is added as bought money.</summary>
        private void BuyMoney(CommandBuyMoney command)
        {
            var card = Defs.BankCards.FirstOrDefault(x => x.Id == command.PacketId);
            if (card == null)
            {
                Refuse("CommandBuyMoney", "unknown pack " + command.PacketId);
                return;
            }
            // Packs carry only ingame and real money; tower money is not credited here.
            if (card.Ingame > 0)
            {
                State.Ingame += card.Ingame;
                // Marks the credited amount as bought, so later spending takes it last.
                State.IngameInapp += card.Ingame;
                OnIngameChanged();
                OnBuyMoneyPackage(MoneyType.MoneyTypeIngame, card.Ingame);
            }
            if (card.Real > 0)
            {
                State.Real += card.Real;
                State.RealInapp += card.Real;
                OnRealChanged();
                OnBuyMoneyPackage(MoneyType.MoneyTypeReal, card.Real);
            }
        }
    }
}
