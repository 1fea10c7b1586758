/*
 * Holds the display state of one customization slot: an untyped model fixed at construction, a
 * plain Part field, a few Property-backed values and flags, and a Parts collection of
 * CustomizationItemContext entries. As in the item class, each XxxProperty getter returns the
 * shared Property object, while the matching plain property goes through GetValue and SetValue.
 */
using UiData;

namespace Fencing
{
    public class CustomizationSlotContext : Context, IModelReference
    {
        /// <summary>
        /// Stores the model as given, with no null check. The collection and properties are created
        /// by field initializers, so they exist before this body runs.
        /// </summary>
        public CustomizationSlotContext(object model)
        {
            Model = model;
        }

        /// <summary>
        /// Part is a public field rather than a Property, so assignments to it do not pass through
        /// any SetValue call, and any caller can replace it at any time.
        /// </summary>
        public S.CustomizationPart Part;

        /// <summary>
        /// Only the constructor assigns Model; the private setter keeps outside code from replacing
        /// it.
        /// </summary>
        public object Model { get; private set; }
        private readonly Property<string> _privateIconProperty = new Property<string>(false);
        public Property<string> IconProperty 
        {
            get 
            {
                return _privateIconProperty;
            }
        }
        public string Icon {
            get 
            {
                return IconProperty.GetValue();
            }
            set 
            {
                IconProperty.SetValue(value);
            }
        }
        private readonly Property<string> _privateNameProperty = new Property<string>(false);
        public Property<string> NameProperty 
        {
            get 
            {
                return _privateNameProperty;
            }
        }
        public string Name {
            get 
            {
                return NameProperty.GetValue();
            }
            set 
            {
                NameProperty.SetValue(value);
            }
        }
        /// <summary>
        /// Parts holds the items for this slot. The collection instance has no setter, so callers
        /// add or remove items rather than replacing the collection.
        /// </summary>
        private readonly Collection<CustomizationItemContext> _privateParts = new Collection<CustomizationItemContext>(false);
        public Collection<CustomizationItemContext> Parts
        {
            get 
            {
                return _privateParts;
            }
        }
        /// <summary>
        /// HasBonus, HasStats and HasPerks are stored flags and are not computed from Parts.
        /// Whoever fills the slot must update them whenever the parts change.
        /// </summary>
        private readonly Property<bool> _privateHasBonusProperty = new Property<bool>(false);
        public Property<bool> HasBonusProperty 
        {
            get 
            {
                return _privateHasBonusProperty;
            }
        }
        public bool HasBonus {
            get 
            {
                return HasBonusProperty.GetValue();
            }
            set 
            {
                HasBonusProperty.SetValue(value);
            }
        }
        private readonly Property<bool> _privateHasStatsProperty = new Property<bool>(false);
        public Property<bool> HasStatsProperty 
        {
            get 
            {
                return _privateHasStatsProperty;
            }
        }
        public bool HasStats {
            get 
            {
                return HasStatsProperty.GetValue();
            }
            set 
            {
                HasStatsProperty.SetValue(value);
            }
        }
        private readonly Property<bool> _privateHasPerksProperty = new Property<bool>(false);
        public Property<bool> HasPerksProperty 
        {
            get 
            {
                return _privateHasPerksProperty;
            }
        }
        public bool HasPerks {
            get 
            {
                return HasPerksProperty.GetValue();
            }
            set 
            {
                HasPerksProperty.SetValue(value);
            }
        }
        /// <summary>
        /// IsNew is likewise only a stored flag; no code in this class sets or clears it on its
        /// own.
        /// </summary>
        private readonly Property<bool> _privateIsNewProperty = new Property<bool>(false);
        public Property<bool> IsNewProperty 
        {
            get 
            {
                return _privateIsNewProperty;
            }
        }
        public bool IsNew {
            get 
            {
                return IsNewProperty.GetValue();
            }
            set 
            {
                IsNewProperty.SetValue(value);
            }
        }
    }
}
