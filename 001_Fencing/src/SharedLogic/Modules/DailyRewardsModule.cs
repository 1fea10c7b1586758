using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// One reward per calendar day, day 1 to the last day of the definitions and round again; a
    /// missed day starts over from day 1.
    /// </summary>
    public class DailyRewardsModule : SharedLogicModule
    {
        public DailyRewardsModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandClaimDailyReward>(x => Claim());
            Handle<CommandDebugDailyReward>(x => State.DailyRewardTimestamp = 0);
        }

        public event Action<RevenueDef> OnDailyRewardGiven = x => { };

        /// <summary>The day whose reward is next, from 1.</summary>
        public int GetCurrentDay()
        {
            return State.DailyRewardIdx + 1;
        }

        public RevenueDef GetCurrentRevenueDef()
        {
            var day = Defs.DailyRewards.FirstOrDefault(x => x.Day == GetCurrentDay());
            return day != null ? Context.RevenueModule.GetDef(day.RevenueId) : null;
        }

        /// <summary>True when no reward was taken on the calendar day of the given ticks.</summary>
        public bool IsDailyRewardTime(long now)
        {
            return State.DailyRewardTimestamp == 0 || new DateTime(now).Date > new DateTime(State.DailyRewardTimestamp).Date;
        }

        private void Claim()
        {
            if (!IsDailyRewardTime(Now) || Defs.DailyRewards.Count == 0)
            {
                Refuse("CommandClaimDailyReward", "no reward today");
                return;
            }
            if (State.DailyRewardTimestamp != 0 && new DateTime(Now).Date > new DateTime(State.DailyRewardTimestamp).Date.AddDays(1))
            {
                State.DailyRewardIdx = 0;
            }
            var revenue = GetCurrentRevenueDef();
            State.DailyRewardTimestamp = Now;
            State.DailyRewardIdx = (State.DailyRewardIdx + 1) % Defs.DailyRewards.Count;
            if (revenue == null)
            {
                Core.Log("No reward defined for the day");
                return;
            }
            Context.RevenueModule.Give(revenue);
            OnDailyRewardGiven(revenue);
        }
    }
}
