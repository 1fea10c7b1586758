/*
 * Observable battle log model: a round number plus a collection of BattleLogRoundContext entries.
 * The number is exposed both as its Property and as a plain int wrapper over GetValue/SetValue.
 */
using System;
using UiData;

namespace Fencing
{
    public class BattleLogDataContext : Context
    {
        private readonly Property<Int32> _privateRoundNumProperty = new Property<Int32>(false);

        public Property<Int32> RoundNumProperty
        {
            get
            {
                return this._privateRoundNumProperty;
            }
        }
        
        public Int32 RoundNum
        {
            get
            {
                return this.RoundNumProperty.GetValue();
            }
            set
            {
                this.RoundNumProperty.SetValue(value);
            }
        }
        
        /// <summary>
        /// The collection has no setter, so callers change its contents rather than replace it, and
        /// bindings to it stay valid.
        /// </summary>
        private readonly Collection<BattleLogRoundContext> _privateRounds = new Collection<BattleLogRoundContext>(false);

        public Collection<BattleLogRoundContext> Rounds
        {
            get
            {
                return this._privateRounds;
            }
        }
    }
}
