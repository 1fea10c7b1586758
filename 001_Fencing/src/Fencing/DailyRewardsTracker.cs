/*
 * Shows the daily reward screen when a reward is due, but only while the top screen is the main
 * menu or the campaign screen and no dialog or loading screen is visible. A single coroutine
 * checks every five seconds whether a reward is due. If one is due and the rewards screen is not
 * already shown, it schedules a push notification and shows that screen modally. The coroutine is
 * restarted on each switch to an allowed screen and stopped on a switch elsewhere. Start injects
 * dependencies and subscribes to screen changes, and OnDestroy unsubscribes.
 */
using System;
using System.Collections;
using System.Linq;
using PestelLib;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class DailyRewardsTracker : MonoBehaviour
	{
		[Dependency]
		private SharedLogicCore _sharedLogicCore;
		[Dependency]
		private CommandProcessor _commandProcessor;
		[Dependency]
		private Gui _gui;
		[Dependency]
		private GameBBMediator _gameBbMediator;
		[Dependency]
		private SharedTime _sharedTime;
		[Dependency]
		private PushNotificationsTracker _notificationsTracker;
		[Dependency]
		private LocalizationData _localization;

		private Coroutine _checkRoutine;

		/// <summary>
		/// Screens are matched by exact type, so subclasses of these screens do not count.
		/// </summary>
		private Type[] _allowedScreens = new Type[]
		{
			typeof (MainMenuScreen),
			typeof (CampaignMMXScreen)
		};

		void Start()
		{
			ContainerHolder.Container.BuildUp(this);

			_gui.OnChangeScreen += OnChangeScreen;
		}

		void OnDestroy()
		{
			if (_gui != null)
			{
				_gui.OnChangeScreen -= OnChangeScreen;
			}
		}

		private void OnChangeScreen(Component from, Component to)
		{
			if (IsAllowedScreen(to))
				CheckDailyReward();
			else
			{
				if (_checkRoutine != null)
					StopCoroutine(_checkRoutine);
			}
		}

		private void CheckDailyReward()
		{
			// Stopping the old routine first keeps at most one check loop running when allowed
			// screens follow each other.
			if (_checkRoutine != null)
				StopCoroutine(_checkRoutine);
			_checkRoutine = StartCoroutine(DoCheckDailyReward());
		}

		private IEnumerator DoCheckDailyReward()
		{
			while (true)
			{
				bool isTime = _sharedLogicCore.Context.DailyRewardsModule.IsDailyRewardTime(_sharedTime.Now.Ticks);
				// Without this check, a second rewards screen would be shown on every poll while
				// the reward is still due.
				bool isRewardScreenShown = _gui.Get<DailyRewardsScreen>() != null;
				if (isTime && !isRewardScreenShown)
				{
					ShowDailyReward(_sharedLogicCore.Context.DailyRewardsModule.GetCurrentRevenueDef());
				}

				yield return new WaitForSeconds(5);
			}
		}

		private bool IsAllowedScreen(Component screen)
		{
			if (_gui.AnyVisibleDialog || _gui.TopScreen == null)
			{
				return false;
			}

			if (_gui.Get<AppLoadingScreen>() != null)
			{
				return false;
			}

			Type type = _gui.TopScreen.GetType();
			for (int i = 0; i < _allowedScreens.Length; i++)
			{
				if (type == _allowedScreens[i])
					return true;
			}

			return false;
		}

		private void ShowDailyReward(RevenueDef revenueDef)
		{
			var now = _sharedTime.Now.Ticks;

			// The notification id is the tick count cast to int, and the delay is 24*60*60 = 86400
			// seconds, one day.
			_notificationsTracker.SendNotification((int)now, _localization.Get("daily_reward_push_notification"), 24 * 60 * 60);
		    _gui.Show<DailyRewardsScreen>(GuiScreenType.ModalNoHide, false);
		}
	}
}
