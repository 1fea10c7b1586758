/*
 * Observable model for one battle result bonus: an integer type, an integer amount, a description
 * string and an enabled flag. Each value lives in a private readonly Property field that is never
 * replaced, so bindings made through the public Property accessor stay valid. The plain property
 * of the same name reads and writes through GetValue and SetValue.
 */
using System;
using UiData;

namespace Fencing
{
    public class BattleResultBonusContext : Context
    {
        /// <summary>
        /// Type is a plain Int32 here, so any mapping to a bonus kind lives outside this class.
        /// </summary>
        private readonly Property<Int32> _privateTypeProperty = new Property<Int32>(false);

        public Property<Int32> TypeProperty
        {
            get
            {
                return this._privateTypeProperty;
            }
        }
        
        public Int32 Type
        {
            get
            {
                return this.TypeProperty.GetValue();
            }
            set
            {
                this.TypeProperty.SetValue(value);
            }
        }
        
        private readonly Property<Int32> _privateAmountProperty = new Property<Int32>(false);

        public Property<Int32> AmountProperty
        {
            get
            {
                return this._privateAmountProperty;
            }
        }
        
        public Int32 Amount
        {
            get
            {
                return this.AmountProperty.GetValue();
            }
            set
            {
                this.AmountProperty.SetValue(value);
            }
        }
        
        private readonly Property<String> _privateDescriptionProperty = new Property<String>(false);

        public Property<String> DescriptionProperty
        {
            get
            {
                return this._privateDescriptionProperty;
            }
        }
        
        public String Description
        {
            get
            {
                return this.DescriptionProperty.GetValue();
            }
            set
            {
                this.DescriptionProperty.SetValue(value);
            }
        }
        
        /// <summary>
        /// Enabled is stored like the other values; nothing in this class ties it to Amount or
        /// Type.
        /// </summary>
        private readonly Property<bool> _privateEnabledProperty = new Property<bool>(false);

        public Property<bool> EnabledProperty
        {
            get
            {
                return this._privateEnabledProperty;
            }
        }
        
        public bool Enabled
        {
            get
            {
                return this.EnabledProperty.GetValue();
            }
            set
            {
                this.EnabledProperty.SetValue(value);
            }
        }
    }
}
