/*
 * One battle log entry, holding the action type as a string and whether the player succeeded. Both
 * values follow the same pattern: a private readonly Property, a public accessor returning it for
 * binding, and a plain property whose getter and setter go through GetValue and SetValue.
 */
using System;
using PestelLib.UI;
using UiData;

namespace Fencing
{
    public class BattleLogRoundContext : Context
    {
        private readonly Property<String> _privateBattleActionTypeProperty = new Property<String>(false);

        public Property<String> BattleActionTypeProperty
        {
            get
            {
                return this._privateBattleActionTypeProperty;
            }
        }
        
        public String BattleActionType
        {
            get
            {
                return this.BattleActionTypeProperty.GetValue();
            }
            set
            {
                this.BattleActionTypeProperty.SetValue(value);
            }
        }
        
        /// <summary>
        /// Exposed twice: as the Property for binding, and as PlayerSuccess for plain reads and
        /// writes of the same stored value.
        /// </summary>
        private readonly Property<bool> _privatePlayerSuccessProperty = new Property<bool>(false);

        public Property<bool> PlayerSuccessProperty
        {
            get
            {
                return this._privatePlayerSuccessProperty;
            }
        }
        
        public bool PlayerSuccess
        {
            get
            {
                return this.PlayerSuccessProperty.GetValue();
            }
            set
            {
                this.PlayerSuccessProperty.SetValue(value);
            }
        }
    }
}
