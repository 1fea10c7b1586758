/*
 * Shows a story message from a fencer, letter, manager or trainer as a dismissible pop-up. The
 * Create screen event injects dependencies and prepares both showcase figures. After that,
 * SetMessageEvent fills the MessageBoxEventContext with the localized, formatted caption and
 * description, the sender flags and the player's gender, picks the male or female showcase for
 * fencer senders and plays a preset animation. A tap either finishes the running text animation
 * or, when auto-hide is on, hides the screen and runs the stored tap callback. OnPointerDown
 * handles taps through the EventSystem, and Update handles input while the EventSystem is
 * disabled.
 */
namespace Fencing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Facebook.Unity;

	using JetBrains.Annotations;

	using PestelLib.Localization;
	using PestelLib.SharedLogic;
	using PestelLib.SharedLogic.Defs;
	using PestelLib.SharedLogicClient;
	using PestelLib.UI;

	using S;

	using UiData;

	using UnityDI;

	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	public class MessageBoxEventScreen : MessageBoxScreen, IScreen
	{
		[Dependency("Player"), UsedImplicitly]
		private Player _player;

		[Dependency, UsedImplicitly]
		private SharedLogicCore _sharedLogicCore;

		[Dependency, UsedImplicitly]
		private LocalizationData _localizationData;

		[Dependency, UsedImplicitly]
		private CommandProcessor _commandProcessor;

		[Dependency, UsedImplicitly]
		private EventSystem _eventSystem;

		[SerializeField, UsedImplicitly]
		private UICoachScreenAnimationController _messageController;

		[SerializeField, UsedImplicitly]
		private SportsmanCustomizationShowcaseUI _customManMessanger;

		[SerializeField, UsedImplicitly]
		private SportsmanCustomizationShowcaseUI _customWomanMessanger;

		[SerializeField, UsedImplicitly]
		private List<ScreenPreset> _screenPresets = new List<ScreenPreset>();

		private MessageBoxEventContext _viewModel;

		private SportsmanCustomizationShowcaseUI _selectedMessanger;

		public MessageBoxEventContext GetViewModel => this._viewModel;

		protected override void Update()
		{
			// Update acts only while the EventSystem is disabled, when OnPointerDown gets no
			// pointer events; a left-button release, a touch starting or Escape counts as a tap.
			// TrySkipTextAnimation is called last, so it runs only on an actual tap with auto-hide
			// on, and when it returns true the window stays open.
			bool hideWindow = !this._eventSystem.enabled
				&& (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetKeyDown(KeyCode.Escape))
				&& this.IsAutoHide
				&& !this.TrySkipTextAnimation();

			if (!hideWindow)
			{
				return;
			}

			this.Gui.Hide(base.gameObject);
			// The null-conditional call means a screen shown without a tap action still hides
			// here.
			this._onTapAnywhere?.Invoke();
		}

		protected override void CreateContext()
		{
			// Both fields point at one context: the base class binds _context, and this class uses the
			// typed reference.
			this._context = this._viewModel = new MessageBoxEventContext(this);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			// Without a tap action the screen ignores pointer taps entirely, unlike Update, which
			// still hides it.
			if (this._onTapAnywhere == null)
			{
				return;
			}

			// A tap that TrySkipTextAnimation handles is used up and does not hide the screen; the
			// next tap can.
			if (this.TrySkipTextAnimation())
			{
				return;
			}

			if (this.IsAutoHide)
			{
				this.Gui.Hide(base.gameObject);
				this._onTapAnywhere.Invoke();
			}
		}

		public void SetMessageEvent(MessageEventDef messageEvent, Action tapAciton = null)
		{
			CampaignLevelDef triggerLevelDef;
			// TryGetValue leaves triggerLevelDef null for an unknown trigger id, and
			// FormatVariable then yields an empty string for opponent and boss names.
			this._sharedLogicCore.Defs.LevelDefsById.TryGetValue(messageEvent.CampaignTriggerId, out triggerLevelDef);

			// These two values fill {0} and {1} of both localized strings; for example, a Gender
			// variable gives 1 for a male player and -1 otherwise.
			var firstVairable = FormatVariable(messageEvent.FormatVariableZero, triggerLevelDef);
			var secondVariable = FormatVariable(messageEvent.FormatVariableOne, triggerLevelDef);

			var description = this.Localization.Get(messageEvent.DescriptionId);
			var caption = this.Localization.Get(messageEvent.CaptionId);

			this._viewModel.Description = TextConverting(description, firstVairable, secondVariable);
			this._viewModel.Caption = TextConverting(caption, firstVairable, secondVariable);

			this._viewModel.IsFencer = messageEvent.SenderType == MessageEventSenderType.Fencer;
			this._viewModel.IsLetter = messageEvent.SenderType == MessageEventSenderType.Letter;
			this._viewModel.IsManager = messageEvent.SenderType == MessageEventSenderType.Manager;
			this._viewModel.IsTrainer = messageEvent.SenderType == MessageEventSenderType.Trainer;
			this._viewModel.IsMaleFencer = this._player.GetGender() == PlayerChar.Man;

			// A null action keeps the callback from an earlier call instead of clearing it.
			if (tapAciton != null)
			{
				this._onTapAnywhere = tapAciton;
			}

			// Only fencer senders update a showcase, and _selectedMessanger is left unchanged for
			// other sender types.
			if (messageEvent.SenderType == MessageEventSenderType.Fencer)
			{
				this._selectedMessanger = this._viewModel.IsMaleFencer ? this._customManMessanger : this._customWomanMessanger;
				this._selectedMessanger.UpdateView(messageEvent.SenderPresetId);
			}

			// Presets are matched by Id; with no match, the controller plays its default
			// animation.
			var animationSettings = this._screenPresets.Find(preset => preset.Id == messageEvent.ScreenPresetId);
			if (animationSettings != null)
			{
				this._messageController.Play(animationSettings.ScreenAnimation);
			}
			else
			{
				this._messageController.Play();
			}
		}

		public void OnScreenEvent(ScreenEvent evt)
		{
			if (evt == ScreenEvent.Create)
			{
				// Injects the [Dependency] fields; SetMessageEvent reads _player and
				// _sharedLogicCore, so this Create event must run first.
				ContainerHolder.Container.BuildUp(typeof(MessageBoxEventScreen), this);
				this._customManMessanger.Initialize();
				this._customWomanMessanger.Initialize();
			}
		}

		private object FormatVariable(MessageEventFormatVariableType variableType, CampaignLevelDef triggerLevelDef)
		{
			// True for a male player; it is passed to the AINames helpers and also decides the
			// Gender value.
			var firstCityConvert = this._player.GetGender() == PlayerChar.Man;
			switch (variableType)
			{
				case MessageEventFormatVariableType.Empty:
					return string.Empty;

				case MessageEventFormatVariableType.Gender:
					return firstCityConvert ? 1 : -1;

				case MessageEventFormatVariableType.OpponentName:

					if (triggerLevelDef == null)
					{
						return string.Empty;
					}

					var name = this._player.GetGender() == PlayerChar.Man ? triggerLevelDef.NameMan : triggerLevelDef.NameWoman;
					name = AINames.FirstCityConvert(name, this._sharedLogicCore.Context.PlayerIdentity.HomeCountry, firstCityConvert);
					return name;

				case MessageEventFormatVariableType.BossName:

					if (triggerLevelDef == null)
					{
						return string.Empty;
					}

					// Uses the first boss level in the trigger level's tier; First throws when
					// that tier has no boss level.
					var collegeFinalDef = this._sharedLogicCore.Defs.LevelDefs.First(def => def.EventType == CampaignEventType.Boss && def.Tier == triggerLevelDef.Tier);
					var collegeOponentName = AINames.LocalizeExcludeCoach(collegeFinalDef, this._sharedLogicCore.Context.PlayerIdentity.HomeCountry, firstCityConvert);
					return collegeOponentName;
			}

			// Any other variable type falls through to an empty string.
			return string.Empty;
		}

		private string TextConverting(string baseString, object variableZero, object variableOne)
		{
			// Arguments the format string does not reference are ignored, so texts may use {0},
			// {1}, both or neither.
			return string.Format(baseString, variableZero, variableOne);
		}

		/// <summary>
		/// Pairs an id, which message events refer to by ScreenPresetId, with the animation clip
		/// played for them.
		/// </summary>
		[Serializable]
		public class ScreenPreset
		{
			public string Id;

			public AnimationClip ScreenAnimation;
		}
	}
}
