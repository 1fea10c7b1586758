/*
 * Runs the screen where a new player picks a gender before the first fight. Awake injects
 * dependencies, binds a ChooseGenderContext whose Gender and IsLoading values feed the UI, and
 * spawns a separate character preview object. SetMale and SetFemale write 0 or 1 into the view
 * model and switch the preview. Apply and Skip then both set the player's gender, run the
 * default-customization and registration commands, and differ only in what comes next. Apply shows
 * a coach hint that starts the tutorial fight, while Skip opens the registration screen. The
 * preview object is destroyed when the screen is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using UiData;
using UnityDI;
using UnityEngine;

namespace Fencing
{
	public class ChooseGenderContext : UiData.Context, UiData.IModelReference
	{
		public object Model { get; set; }

		/// <summary>
		/// Starts at the int default 0, the same value SetMale writes, so Apply or Skip with no
		/// choice made cast 0 to S.PlayerChar.
		/// </summary>
		readonly UiData.Property<int> _privateGenderProperty = new UiData.Property<int>();
		public UiData.Property<int> GenderProperty { get { return _privateGenderProperty; } }
		public int Gender { get { return GenderProperty.GetValue(); } set { GenderProperty.SetValue(value); } }

		readonly UiData.Property<bool> _privateIsLoadingProperty = new UiData.Property<bool>();
		public UiData.Property<bool> IsLoadingProperty { get { return _privateIsLoadingProperty; } }
		public bool IsLoading { get { return IsLoadingProperty.GetValue(); } set { IsLoadingProperty.SetValue(value); } }
	}

	public class ChooseGenderScreen : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject _chooseGenderScenePrefab;

		[UnityDI.Dependency("Player")]
		private Player _player;

		[UnityDI.Dependency("Opponent")]
		private AISportsman _opponent;

		[UnityDI.Dependency]
		private GameBBMediator _gameMediator;

		[UnityDI.Dependency]
		private CommandProcessor _commandProcessor;

		[UnityDI.Dependency]
		private DefinitionsComponent _defs;

		[UnityDI.Dependency]
		private LocalizationData _localization;

		[UnityDI.Dependency]
		private Gui _gui;

		[UnityDI.Dependency]
		private CityGrid _cityController;

		[UnityDI.Dependency]
		private FadeEffect _fadeEffect;

		[UnityDI.Dependency]
		private IFencingStats _fencingStats;

		private ChooseGenderContext _viewModel;
		private ChooseGenderScene _chooseGenderScene;

		private void Awake()
		{
			// Must run first, because the injected fields, _fadeEffect among them, are used later
			// in this same method.
			ContainerHolder.Container.BuildUp(this);

			_viewModel = new ChooseGenderContext {Model = this};
			GetComponent<UiData.UIRootContext>().SetContext(_viewModel);

			// The preview is instantiated as a separate root object, not as a child of this
			// screen, so KillChoseGenderScene has to destroy it explicitly.
			_chooseGenderScene = Instantiate(_chooseGenderScenePrefab).GetComponent<ChooseGenderScene>();

			_fadeEffect.FadeOut(0.5f);
		}

		private void Start()
		{
			_cityController.SetTutorialSky();
			_gui.Hide<PlayerStatsScreen>();
			_fencingStats.OnGenderSelectionScreenLoaded();
		}

		private void OnDestroy()
		{
			KillChoseGenderScene();
		}

		private void KillChoseGenderScene()
		{
			// Both OnDisable and OnDestroy call this, so the checks guard the case where the
			// preview is already gone.
			if (_chooseGenderScene != null && _chooseGenderScene.gameObject != null)
			{
				Destroy(_chooseGenderScene.gameObject);
			}
		}

		private void OnDisable()
		{
			KillChoseGenderScene();
			_fencingStats.OnGenderSelectionScreenClosed();
		}

		[BindableMethod]
		public void Apply()
		{
			// The int is cast straight to S.PlayerChar: 0 after SetMale, 1 after SetFemale.
			_player.SetGender((S.PlayerChar) _viewModel.Gender);
			_fencingStats.OnGenderSelected(_player.GetGender());

			// Runs after SetGender because the filter reads _player.GetGender(); each default
			// definition for that gender becomes one customization command, sent in sequence.
			var customization = _defs.Defs.CustomizationDefs.Where(x => x.Default && x.Gender == _player.GetGender());
			foreach (var c in customization)
			{
				_commandProcessor.ExecuteCommand(new S.CommandChangeCustomization {Id = c.Id, Part = c.Part});
			}

			_commandProcessor.ExecuteCommand(new S.CommandRegistration {Name = _localization.Get("default_player_name"), Country = "fie"});

			var msgBox = MessageBoxScreen.Show("CoachHintScreen");
			var msgWindow = msgBox.gameObject;
			msgBox.Setup(
				"tutorial_fight_basics_intro_caption",
				"tutorial_fight_basics_intro_desc", null,
				"unlock_yes", null, null, () =>
				{
				    // The confirm handler only continues when the message box is auto-hiding.
				    if (!msgBox.IsAutoHide)
				    {
				        return;
				    }
				    _viewModel.IsLoading = true;
				    _gui.Close(msgWindow);
				    // The coroutine runs on the mediator rather than on this screen, so it does
				    // not depend on this component staying active.
				    _gameMediator.StartCoroutine(DoStartFight());
				}
			);
		}

		[BindableMethod]
		public void Skip()
		{
			// Same setup as Apply, but with no gender-selected stats event and no tutorial; it
			// ends on the registration screen.
			_player.SetGender((S.PlayerChar) _viewModel.Gender);

			var customization = _defs.Defs.CustomizationDefs.Where(x => x.Default && x.Gender == _player.GetGender());
			foreach (var c in customization)
			{
				_commandProcessor.ExecuteCommand(new S.CommandChangeCustomization {Id = c.Id, Part = c.Part});
			}

			_commandProcessor.ExecuteCommand(new S.CommandRegistration {Name = _localization.Get("default_player_name"), Country = "fie"});

			_gui.Show<RegistrationScreen>(GuiScreenType.VISIBLE);
		}

		private IEnumerator DoStartFight()
		{
			// Yields one frame, so the tutorial fight starts on the frame after the confirm
			// handler runs.
			yield return null;
			_gameMediator.StartTutorialFightBasics();
		}

		[BindableMethod]
		public void SetMale()
		{
			_viewModel.Gender = 0;
			_chooseGenderScene.SelectMale();
		}

		[BindableMethod]
		public void SetFemale()
		{
			_viewModel.Gender = 1;
			_chooseGenderScene.SelectFemale();
		}
	}
}
