/*
 * Mirrors three balances (in-game, real and tower money) from the shared-logic money module into a
 * MoneyContext. Start injects dependencies, copies the current values, then subscribes one handler
 * per balance that copies that balance again when its event fires. OnDestroy removes the same
 * three handlers.
 */
using JetBrains.Annotations;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class Money : MonoBehaviour
	{
		
		#region Private fields
		[Dependency, UsedImplicitly]
		private SharedLogicCore _sharedLogicCore;

		private MoneyModule _moneyModule;
		#endregion
		
		#region Private methods

		public MoneyContext ViewModel { get; private set; }
		private void Start ()
		{
			ContainerHolder.Container.BuildUp(this);
			_moneyModule = _sharedLogicCore.Context.MoneyModule;
			// ViewModel stays null until Start has run, so readers must wait for it.
			ViewModel = new MoneyContext
			{
				Ingame = _moneyModule.Ingame,
				Real = _moneyModule.Real,
				TowerMoney = _moneyModule.TowerMoney
			};
			_moneyModule.OnIngameChanged += MoneyModuleOnOnIngameChanged;
			_moneyModule.OnRealChanged += MoneyModuleOnOnRealChanged;
			_moneyModule.OnTowerMoneyChanged += TowerMoneyChanged;
		}

		private void OnDestroy()
		{
			_moneyModule.OnIngameChanged -= MoneyModuleOnOnIngameChanged;
			_moneyModule.OnRealChanged -= MoneyModuleOnOnRealChanged;
			_moneyModule.OnTowerMoneyChanged -= TowerMoneyChanged;
		}

		private void MoneyModuleOnOnRealChanged()
		{
			ViewModel.Real = _moneyModule.Real;
		}

		private void MoneyModuleOnOnIngameChanged()
		{
			ViewModel.Ingame = _moneyModule.Ingame;
		}

		private void TowerMoneyChanged()
		{
			ViewModel.TowerMoney = _moneyModule.TowerMoney;
		}
		#endregion

	}
}
