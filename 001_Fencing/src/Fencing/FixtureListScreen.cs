/*
 * Shows the campaign fixture bracket and advances it one round each time the component is enabled.
 * Awake binds the data container's shared FixtureListContext, so the container must already have
 * created it and filled its fourteen slots. OnEnable finds the first unpassed stage for the
 * current level's tier and ladder step, marks losers, copies survivors forward and builds a
 * CampaignMMXEventModel for that stage. Escape or the back button opens a give-up confirmation.
 */
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using S;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.Sources;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class FixtureListScreen : MonoBehaviour, IBackButtonOverride
    {
        [Dependency]
        private DefinitionsComponent _definitions;

        [Dependency]
        private Gui _Gui;

        [Dependency]
        private GameBBMediator _gameBbMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private FixtureListDataContainer _fixtureListDataContainer;

        private List<CampaignLevelState> _levelStates;
        private FixtureListContext _viewModel;
        CampaignMMXEventModel _event;

        private void Awake()
        {   
            // BuildUp runs in Awake rather than Start because the injected data container is read
            // on the next lines.
            ContainerHolder.Container.BuildUp(this);
            var root = gameObject.GetComponent<UiData.UIRootContext>();
            root.SetContext(_fixtureListDataContainer._viewModel);

            _viewModel = _fixtureListDataContainer._viewModel;
            _viewModel.Model = this;
        }

        private new void OnEnable()
        {
            var index = CurrentStageIndex();
            _viewModel.CurrentStageIndex = index;

            var rand = new System.Random();
            // Stage 1 resolves the opening round: element 1, the player's opponent, loses, each
            // other pair loses one side at random, and the four survivors fill slots 8 to 11 in
            // order.
            if (index == 1)
            {
                _viewModel.Elements.GetItem(0).IsPlayer = false;
                _viewModel.Elements.GetItem(1).IsPlayer = false;
                _viewModel.Elements.GetItem(1).Passed = true;

                for (int i = 2; i< 8; i +=2)
                {
                    // An odd roll marks the second slot of the pair as passed and an even roll the
                    // first. For example, rolls 37, 12 and 90 mark slots 3, 4 and 6, so 0, 2, 5
                    // and 7 survive.
                    if (rand.Next(100) % 2 != 0)
                    {
                        _viewModel.Elements.GetItem(i + 1).Passed = true;
                        continue;
                    }
                    _viewModel.Elements.GetItem(i).Passed = true;

                }

                int index2 = 8;
                // Exactly one slot per pair is passed, so four names are copied and index2 ends at
                // 12; slot 8 gets the player because element 0 is never passed.
                for (int i = 0; i < 8; i++)
                {
                    if (_viewModel.Elements.GetItem(i).Passed == false)
                    {
                        _viewModel.Elements.GetItem(index2).Name = _viewModel.Elements.GetItem(i).Name;
                        index2 += 1;
                    }
                }
                _viewModel.Elements.GetItem(8).IsPlayer = true;
                _viewModel.Elements.GetItem(8).IsReal = true;
                _viewModel.Elements.GetItem(9).IsPlayer = true;
            }

            // Stage 2 repeats the pattern one round later: slot 9 loses to the player in slot 8,
            // one roll settles the pair 10 and 11, and the two survivors go to 12 and 13.
            if (index == 2)
            {
                _viewModel.Elements.GetItem(8).IsPlayer = false;
                _viewModel.Elements.GetItem(9).IsPlayer = false;
                _viewModel.Elements.GetItem(9).Passed = true;

                for (int i = 10; i < 12; i += 2)
                {
                    if (rand.Next(100) % 2 != 0)
                    {
                        _viewModel.Elements.GetItem(i + 1).Passed = true;
                        continue;
                    }
                    _viewModel.Elements.GetItem(i).Passed = true;
                }

                int index2 = 12;
                for (int i = 8; i < 12; i++)
                {
                    if (_viewModel.Elements.GetItem(i).Passed == false)
                    {
                        _viewModel.Elements.GetItem(index2).Name = _viewModel.Elements.GetItem(i).Name;
                        index2 += 1;
                    }
                }
                _viewModel.Elements.GetItem(12).IsPlayer = true;
                _viewModel.Elements.GetItem(12).IsReal = true;
                _viewModel.Elements.GetItem(13).IsPlayer = true;
            }

            // _levelStates and the event's view model are rebuilt on every enable, so the shown
            // stage follows the campaign module's state at that moment.
            _levelStates = _sharedLogicCore.Context.CampaignModule.LevelStatesClone.ConvertAll(x => new CampaignLevelState(x));
            _event = new CampaignMMXEventModel(CurrentStage(), _levelStates);
            _viewModel.CurrentStage = _event.ViewModel;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !_Gui.AnyVisibleDialog)
            {
                OnBackButtonPressed();
            }
        }

        private CampaignLevelState CurrentStage()
        {
            var levelStates = GetStages();

            foreach (var state in levelStates)
            {
                if (state.EventState != EventState.Passed) return state;
            }
            return null;
        }

        /// <summary>
        /// Counts the passed stages before the first unpassed one, so passed, passed, open gives 2.
        /// When every stage is passed it falls back to 0, the same value as an untouched fixture.
        /// </summary>
        public int CurrentStageIndex()
        {
            var levelStates = GetStages();
            int index = 0;

            foreach (var state in levelStates)
            {
                if (state.EventState != EventState.Passed) return index;
                index += 1;
            }
            return 0;
        }

        /// <summary>
        /// Collects the level states of every stage def that shares the current level's Tier and
        /// LadderStep, leaves out Stage 0, and orders them by the def's Stage number.
        /// </summary>
        private List<CampaignLevelState> GetStages()
        {
            var levelId = _gameBbMediator.CurrentLevelId;
            var levelDef = _definitions.LevelDefs.FirstOrDefault(x => x.Id == levelId);

            var allStages = _definitions.LevelDefs.Where(x => x.Tier == levelDef.Tier && x.LadderStep == levelDef.LadderStep && x.Stage != 0);
            var allStagesIds = allStages.Select(x => x.Id).ToList();


            var campaign = _sharedLogicCore.Context.CampaignModule;
            var levelStates = campaign.LevelStatesClone;
            var levelStatesReally =
                levelStates
                .Where(x => allStagesIds.Contains(x.Id))
                .OrderBy(x => _definitions.LevelDefs.First(y => y.Id == x.Id).Stage)
                .ToList()
                .ConvertAll(x => new CampaignLevelState(x));

            return levelStatesReally;
        }

        [BindableMethod]
        public void Cancel()
        {
            MessageBoxScreen.Show(
                "campaign_fixture_give_up_caption",
                 "campaign_fixture_give_up_description",
                "common_yes",
                "common_cancel",
                () =>
                {
                    // Confirming leaves for the campaign screen and drops any semi-battle screen;
                    // cancelling and closing do nothing.
                    _Gui.Show<CampaignMMXScreen>((GuiScreenType)1);
                    _Gui.ClearSemiBattleScreenIfExists();

                },         /* pressOk */
                 () => { }, /* pressCancel */
                 null,       /* pressClose */
                 "CoachQuestionScreen");
        }

        public void OnBackButtonPressed()
        {
            Cancel();
        }
    }
}
