/*
 * Fills a PropertyContext for one property id from the property definitions and the property
 * module, and performs purchases. Update looks the definition up again only when the id changes,
 * then copies the three prices and the owned flag; an id without a definition is shown as owned.
 * Buy checks the prices against the balances in the order ingame, real, tower, and stops at the
 * first shortfall with a message box that offers the bank. Ids containing "_color" are bought at
 * once. Other ids open a confirmation box, and its yes button sends the same CommandBuyProperty.
 */
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using PestelLib.SharedLogicClient;
using S;
using System;
using System.Linq;
using UnityDI;

namespace Fencing
{
	public class PropertyModel
	{
		public PropertyModel(string propertyId)
		{
			this._sharedLogicCore = ContainerHolder.Container.Resolve<SharedLogicCore>(null);
			this._commandProcessor = ContainerHolder.Container.Resolve<CommandProcessor>(null);
			this._localizationData = ContainerHolder.Container.Resolve<LocalizationData>(null);
			this._viewModel = new PropertyContext(this);
			this.Update(propertyId);
		}

		/// <summary>
		/// Name is set after the chained constructor's Update, which never writes Name, so the name
		/// comes only from this argument.
		/// </summary>
		public PropertyModel(string propertyId, string propertyName) : this(propertyId)
		{
			this._viewModel.Name = propertyName;
		}

		public void Update(string propertyId)
		{
			// _propertyId starts as null, so the first Update always does the lookup; a repeated
			// id reuses the cached _def.
			if (this._propertyId != propertyId)
			{
				this._propertyId = propertyId;
				this._def = this._sharedLogicCore.Defs.PropertyDefs.FirstOrDefault((PropertyDef x) => x.Id == propertyId);
			}
			if (this._def == null)
			{
				// No definition: the item is shown as owned, and the price values from any earlier
				// Update are kept.
				this._viewModel.Owned = true;
				this._viewModel.Id = propertyId;
				return;
			}
			this._viewModel.PriceIngame = this._def.PriceIngame;
			this._viewModel.PriceReal = this._def.PriceReal;
			this._viewModel.PriceTower = this._def.PriceTower;
			this._viewModel.Owned = this._sharedLogicCore.Context.PropertyModule.IsPropertyOwned(propertyId);
			this._viewModel.Id = propertyId;
		}

		public PropertyContext ViewModel
		{
			get
			{
				return this._viewModel;
			}
		}

		[BindableMethod]
		public void Buy()
		{
			MoneyModule moneyModule = this._sharedLogicCore.Context.MoneyModule;
			// Example: a price of 500 ingame with a balance of 320 fills the description with the
			// shortfall, 180.
			if (this._def.PriceIngame > moneyModule.Ingame)
			{
				MessageBoxScreen messageBoxScreen = this.CreateDefaultMesageBox();
				messageBoxScreen.SetComplexDescription("message_box_not_enough_ingame", new object[]
				{
					this._def.PriceIngame - moneyModule.Ingame
				});
				return;
			}
			if (this._def.PriceReal > moneyModule.Real)
			{
				MessageBoxScreen messageBoxScreen2 = this.CreateDefaultMesageBox();
				messageBoxScreen2.SetComplexDescription("message_box_not_enough_real", new object[]
				{
					this._def.PriceReal - moneyModule.Real
				});
				return;
			}
			if (this._def.PriceTower > moneyModule.TowerMoney)
			{
				MessageBoxScreen messageBoxScreen3 = this.CreateDefaultMesageBox();
				messageBoxScreen3.SetComplexDescription("message_box_not_enough_tower", new object[]
				{
					this._def.PriceTower - moneyModule.TowerMoney
				});
				return;
			}
			// Ids containing "_color" skip confirmation, and Owned is set as soon as
			// ExecuteCommand returns.
			if (this._propertyId.Contains("_color"))
			{
				this._commandProcessor.ExecuteCommand(new CommandBuyProperty
				{
					PropertyId = this._propertyId
				}, null);
				this._viewModel.Owned = true;
				return;
			}
			MessageBoxPriceScreen confirmationMessageBox = this.GetConfirmationMessageBox();
		}

		private int GetPrice()
		{
			// Returns the first positive price in the order ingame, real, tower; for example,
			// ingame 0, real 20 and tower 5 give 20. GetMoneyType uses the same order and returns
			// 0, 1 or 2, so both always name the same currency. If all three prices are zero, this
			// returns 0 with type 2.
			if (this._def.PriceIngame > 0)
			{
				return this._def.PriceIngame;
			}
			if (this._def.PriceReal > 0)
			{
				return this._def.PriceReal;
			}
			return this._def.PriceTower;
		}

		private int GetMoneyType()
		{
			if (this._def.PriceIngame > 0)
			{
				return 0;
			}
			if (this._def.PriceReal > 0)
			{
				return 1;
			}
			return 2;
		}

		private MessageBoxScreen CreateDefaultMesageBox()
		{
			string caption = "shop_caption";
			string description = string.Empty;
			string okCaption = "bank_button";
			// The OK button opens the bank screen and the cancel handler does nothing. The
			// description starts empty, and callers fill it with SetComplexDescription.
			Action okHandler = new Action(BankScreen.Show);
			return MessageBoxScreen.Show(caption, description, okCaption, "cancel_button", okHandler, delegate()
			{
			}, null, "MessageBoxScreen");
		}

		private MessageBoxPriceScreen GetConfirmationMessageBox()
		{
			// The cast assumes the screen shown under "CoachPriceConfirmationScreen" is a
			// MessageBoxPriceScreen; any other type throws InvalidCastException. The first button,
			// captioned common_cancel, has an empty handler. The second, common_yes, sends
			// CommandBuyProperty and marks the item owned.
			MessageBoxPriceScreen messageBoxPriceScreen = (MessageBoxPriceScreen)MessageBoxScreen.Show("purchase_confirmation_caption", string.Empty, "common_cancel", "common_yes", delegate()
			{
			}, delegate()
			{
				this._commandProcessor.ExecuteCommand(new CommandBuyProperty
				{
					PropertyId = this._propertyId
				}, null);
				this._viewModel.Owned = true;
			}, null, "CoachPriceConfirmationScreen");
			// The localized name goes through string.Format with no arguments, so a brace in it
			// raises FormatException.
			messageBoxPriceScreen.SetComplexDescription("purchase_confirmation_description", new object[]
			{
				string.Format(this._localizationData.Get(this._viewModel.Name), new object[0])
			});
			messageBoxPriceScreen.SetPrice(this.GetPrice(), this.GetMoneyType());
			return messageBoxPriceScreen;
		}

		private readonly SharedLogicCore _sharedLogicCore;

		private readonly CommandProcessor _commandProcessor;

		private readonly LocalizationData _localizationData;

		private PropertyContext _viewModel;

		private PropertyDef _def;

		private string _propertyId;
	}
}
