/*
 * Drives an energy panel. After injection it builds an EnergyContext that points back at itself,
 * finds the EnergyDef tagged with its energy type, and refreshes the context from the energy pool
 * every second. Subclasses swap in another pool, type and description key through three virtual
 * members. CheckEnergy gates spending, and the three bindable buy methods check real money against
 * this model's refill cost, then ask for confirmation before sending a full-refill command for
 * their fixed pool.
 */
using System.Collections;
using System.Linq;
using Fencing;
using JetBrains.Annotations;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using PestelLib.UI;
using PestelLib.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace ValbeVo
{
	public class EnergyModel : MonoBehaviour
	{
		#region Dependencies

		[Dependency, UsedImplicitly]
		private SharedTime _time;
		[Dependency, UsedImplicitly]
		private PestelLib.SharedLogicClient.CommandProcessor _commands;
		[Dependency, UsedImplicitly]
		private Gui _gui;
		[Dependency, UsedImplicitly]
		protected SharedLogicCore _logic;
		[Dependency, UsedImplicitly]
		private Definitions _definitions;
		[Dependency, UsedImplicitly]
		private PestelLib.SharedLogicClient.CommandProcessor _commandProcessor;

		[Dependency, UsedImplicitly]
		private SharedTime _sharedTime;
		[Dependency, UsedImplicitly]
		private LocalizationData _localization;
		[Dependency, UsedImplicitly]
		private PestelLib.ClientConfig.Config _config;

		#endregion
		
		public EnergyDef Def { get; private set; }

		public EnergyContext ViewModel { get; private set; }
		#region Initialization

		private void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			ViewModel = new EnergyContext
			{
				Model = this
			};

			// This runs after BuildUp because _definitions is injected there. First throws if no
			// def's tag equals the enum name, for example EnergyTypePVP.
			Def = _definitions.Energy.First(x => x.EnergyTag == EnergyType.ToString());
			StartCoroutine(UpdateCoroutine());
		}

		protected virtual Energy _model
		{
			get { return _logic.Context.Energy; }
		}

		public virtual S.EnergyType EnergyType
		{
			get { return S.EnergyType.EnergyTypeStandard; }
		}

		#endregion
		protected virtual string Description
		{
			get { return "stats_energy_desc"; }
		}

		#region Api

		private IEnumerator UpdateCoroutine()
		{
			// Every field is recomputed from the pool once a second, so the panel can lag up to a
			// second behind changes.
			while (true)
			{
				ViewModel.IsEnergyFree = _model.IsEnergyFree;
				ViewModel.Amount = _model.Amount(_time.Now);
				ViewModel.IsFullEnergy = _model.IsFullEnergy(_time.Now);
				ViewModel.IsNoAnyEnergy = _model.IsNoAnyEnergy(_time.Now);
				ViewModel.Maximum = _model.MaxEnergy;
				ViewModel.TimeToRefill = _model.TimeToRefillText(_time.Now);
				// The price comes from the def of the pool this panel shows.
				ViewModel.RefillCost = Def.RefillCost;
				ViewModel.Description = Description;
				ViewModel.TypeString = EnergyType.ToString();
				// With the debug UI on, only the displayed price becomes zero; HasMoney still
				// compares against Def.RefillCost.
				if (_config.IsDebugUI)
				{
					ViewModel.RefillCost = 0;
				}
				yield return new WaitForSeconds(1f);
			}
		}

		/// <summary>
		/// Returns true when the pool holds energyAmount at the current shared time. Otherwise it
		/// opens EnergyScreen bound to this model and returns false.
		/// </summary>
		public bool CheckEnergy(int energyAmount = 1)
		{
			if (_model.Have(_time.Now, energyAmount) == false)
			{
				var screen = _gui.Show<EnergyScreen>();
				screen.EnergyModel = this;
				return false;
			}
			return true;
		}

		[BindableMethod]
		public void GetEnergy()
		{
			if (HasMoney() == false)
			{
				return;
			}

			// The purchase runs in the second callback. It checks fullness again at confirmation
			// time, so a pool that refilled while the box was open is not bought.
			MessageBoxScreen.Show("purchase_confirmation_caption",
				"purchase_confirmation_description_energy_standart", "common_cancel", "common_yes", () => { },
				()=>
				{
					if (_logic.Context.Energy.IsFullEnergy(_sharedTime.Now) == false)
					{
						_commandProcessor.ExecuteCommand(new S.CommandEnergyBuyFull(){EnergyType = S.EnergyType.EnergyTypeStandard});
					}	
				}, null, "CoachQuestionScreen");
		}
		[BindableMethod]
		public void GetEnergyPVP()
		{
			if (HasMoney() == false)
			{
				return;
			}

			MessageBoxScreen.Show("purchase_confirmation_caption",
				"purchase_confirmation_description_energy_pvp", "common_cancel", "common_yes", () => { },
				()=>
				{
					if (_logic.Context.PVPEnergy.IsFullEnergy(_sharedTime.Now) == false)
					{
						_commandProcessor.ExecuteCommand(new S.CommandEnergyBuyFull(){EnergyType = S.EnergyType.EnergyTypePVP});
					}	
				}, null, "CoachQuestionScreen");
		}

		[BindableMethod]
		public void GetEnergyMK()
		{
			if (HasMoney() == false)
			{
				return;
			}

			MessageBoxScreen.Show("purchase_confirmation_caption",
				"purchase_confirmation_description_energy_mk", "common_cancel", "common_yes", () => { },
				()=>
				{
					if (_logic.Context.MkEnergy.IsFullEnergy(_sharedTime.Now) == false)
					{
						_commandProcessor.ExecuteCommand(new S.CommandEnergyBuyFull(){EnergyType = S.EnergyType.EnergyTypeMK});
					}	
				}, null, "CoachQuestionScreen");
		}

		private bool HasMoney()
		{
			var gui = ContainerHolder.Container.Resolve<Gui>();
			MoneyModule moneyModel = _logic.Context.MoneyModule;
			// The comparison is strict: with a cost of 50 and 30 real money it refuses and reports
			// a shortfall of 20, but with exactly 50 it proceeds.
			if (Def.RefillCost > moneyModel.Real)
			{
				var box = MessageBoxScreen.Show("shop_caption", string.Empty,
						"bank_button", "cancel_button",
						() =>
						{
							gui.Show<BankScreen>();
						},
						() => { });
				box.SetComplexDescription("message_box_not_enough_real", Def.RefillCost - moneyModel.Real);
				return false;
			}
			return true;
		}
		#endregion
	}
}
