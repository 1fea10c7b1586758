/*
 * Common base for every customization entry: parts, colours, banners and weapons. The constructor
 * injects dependencies, wraps the def in a CustomizationItemContext with its locker and property
 * view models, and subscribes to the property module's purchase event. When a purchased property
 * id matches the item's, SetActive runs, and derived classes extend it to send their own commands.
 * Dispose must be called to drop that subscription, otherwise the property module keeps a
 * reference to the model and keeps invoking it.
 */
using System;
using PestelLib.SharedLogic;
using PestelLib.SharedLogicClient;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using UnityDI;

namespace Fencing
{
    public abstract class CustomizationItemBaseModel : IDisposable
    {
        [Dependency] protected CommandProcessor _commandProcessor;
        [Dependency] protected SharedLogicCore _sharedLogicCore;
        protected CustomizationItem _item;
        private PropertyModule _propertyModule;
        private LockerModel _lockerModel;

        protected CustomizationItemBaseModel(CustomizationItem def)
        {
            // BuildUp runs first because the initializer below reads _sharedLogicCore to get the
            // spotted state.
            ContainerHolder.Container.BuildUp(this);
            _item = def;
            _lockerModel = new LockerModel(_item.LockerId);
            ViewModel = new CustomizationItemContext(this)
            {
                Id = _item.Id,
                Name = _item.Name,
                Locker = _lockerModel.ViewModel,
                Property = new PropertyModel(_item.PropertyId, _item.Name).ViewModel,
                Description = _item.Description,
                SelectionBlocked = _item.SelectionBlocked,
                Colorable = _item.Colorable,
                Icon = _item.Icon,
                IsSpotted = _sharedLogicCore.Context.PlayerIdentity.IsItemSpotted(_item.Id),
                IsWeapon = false
            };

            //subscribe to purchase property events because it can be purchased not in the first time pressing "buy" button
            _propertyModule = _sharedLogicCore.Context.PropertyModule;
            _propertyModule.OnGotProperty+=OnBuyProperty;
        }

		public CustomizationItemContext ViewModel { get; private set; }

        public string ItemId { get { return _item.Id; } }

        public CustomizationItem Def { get { return _item; } }

        /// <summary>
        /// s is the id of the property just obtained; ids belonging to other items are ignored.
        /// </summary>
        protected virtual void OnBuyProperty(string s)
        {
            if(s==_item.PropertyId)
                SetActive();
        }

        [BindableMethod]
        public virtual void SetActive()
        {
            // The base version only marks the view as equipped; overrides call it first and then
            // send their own commands.
            ViewModel.Equipped = true;
        }

        public virtual ItemBonus Bonus { get { return new ItemBonus(); } }

        public void Dispose()
        {
            _propertyModule.OnGotProperty -= OnBuyProperty;
        }

        /// <summary>
        /// Refreshes the locker view from the same LockerId that was given at construction.
        /// </summary>
        public void UpdateLocker()
        {
            _lockerModel.Update(_item.LockerId);
        }
    }
}
