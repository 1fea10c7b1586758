/*
 * Keeps the set of property ids the player owns and sells the priced ones. IsPropertyOwned treats
 * an id with no entry in PropertyDefs as owned. BuyProperty checks the definition and the player's
 * money through MoneyModule, spends the money, raises OnBuyProperty and then hands the id to Give.
 * Give only adds the id and raises OnGotProperty when the id is not yet in the set, so the
 * purchase path and revenue grants never store it twice.
 */
using System;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Bought things: an id with no price definition is free, so always owned.</summary>
    public class PropertyModule : SharedLogicModule
    {
        public PropertyModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandBuyProperty>(BuyProperty);
        }

        public event Action<string, bool> OnBuyProperty = (id, inapp) => { };
        public event Action<string> OnGotProperty = x => { };

        public bool IsPropertyOwned(string propertyId)
        {
            // Ownership is either an explicit entry or the lack of any price definition; an empty
            // PropertyDefs list makes every id owned.
            return State.OwnedProperty.Contains(propertyId) || Defs.PropertyDefs.All(x => x.Id != propertyId);
        }

        public void Give(string propertyId)
        {
            // A repeated grant does nothing, so OnGotProperty fires only once for each id.
            if (State.OwnedProperty.Contains(propertyId))
            {
                return;
            }
            State.OwnedProperty.Add(propertyId);
            OnGotProperty(propertyId);
        }

        private void BuyProperty(CommandBuyProperty command)
        {
            var def = Defs.PropertyDefs.FirstOrDefault(x => x.Id == command.PropertyId);
            // An id without a definition is refused here even though IsPropertyOwned reports it as
            // owned.
            if (def == null || IsPropertyOwned(command.PropertyId))
            {
                Refuse("CommandBuyProperty", "nothing to buy for " + command.PropertyId);
                return;
            }
            var money = Context.MoneyModule;
            // Money is checked before Spend is called, so a refused purchase leaves all three
            // currencies untouched.
            if (!money.Have(def.PriceIngame, def.PriceReal, def.PriceTower))
            {
                Refuse("CommandBuyProperty", "not enough money for " + command.PropertyId);
                return;
            }
            var inapp = money.Spend(def.PriceIngame, def.PriceReal, def.PriceTower);
            // The bool that Spend returns is passed on as the inapp flag. OnBuyProperty is raised
            // before Give, so its listeners run before those of OnGotProperty.
            OnBuyProperty(command.PropertyId, inapp);
            Give(command.PropertyId);
        }
    }
}
