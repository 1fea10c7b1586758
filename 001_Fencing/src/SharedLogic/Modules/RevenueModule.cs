/*
 * Turns a RevenueDef into grants across the other modules: money through MoneyModule, and
 * experience, PvP rating, a locker unlock or a property only when the definition sets them. The id
 * overload looks up the definition and logs unknown ids without granting anything. The PRating
 * grant calls PvpModule.AddRating, which can pay tournament steps and so call Give again.
 */
using System.Linq;
using PestelLib.SharedLogic.Defs;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>The one place where rewards are granted: money, experience, rating, lockers, property.</summary>
    public class RevenueModule : SharedLogicModule
    {
        public RevenueModule(SharedLogicCore core) : base(core)
        {
        }

        public RevenueDef GetDef(string revenueId)
        {
            return Defs.Revenues.FirstOrDefault(x => x.Id == revenueId);
        }

        public void Give(string revenueId)
        {
            var def = GetDef(revenueId);
            if (def == null)
            {
                Core.Log("Unknown revenue " + revenueId);
                return;
            }
            Give(def);
        }

        public void Give(RevenueDef def)
        {
            // Money is always added, even at zero amounts, and the third currency is passed as 0,
            // so revenues grant only in-game and real money.
            Context.MoneyModule.Add(def.Ingame, def.Real, 0);
            if (def.Exp != 0)
            {
                Context.PlayerStatisticsModule.AddExperience(def.Exp);
            }
            if (def.PRating != 0)
            {
                // Rating goes through AddRating, so it is clamped at zero and can trigger step
                // prizes in PvpModule.
                Context.PvpModule.AddRating(def.PRating);
            }
            if (!string.IsNullOrEmpty(def.LockerId))
            {
                Context.LockerModule.Unlock(def.LockerId);
            }
            if (!string.IsNullOrEmpty(def.PropertyId))
            {
                Context.PropertyModule.Give(def.PropertyId);
            }
        }
    }
}
