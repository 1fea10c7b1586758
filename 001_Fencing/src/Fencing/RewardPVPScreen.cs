/*
 * Runs the results screen shown after a PvP match. Awake builds and binds the view model with four
 * style slots of three actions each plus three highlighted action slots, then disables the
 * component until Init. Init sends the match results command, starts DoInit, which fills quests
 * and then revenue and bonus money over timed waits, and calls Prepare, which fills the style
 * experience bars, starts UpdateStylesPanel one frame later and merges quest states. An animation
 * callback later reveals the buttons after a second and applies the style boost perk, while Update
 * ticks quests and Escape leaves the battle.
 */
using FacebookIntegration;
using UiData;
using JetBrains.Annotations;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace Fencing
{
    public class RewardPVPScreen : MonoBehaviour
    {
        [Dependency] private EventSystem _eventSystem;
        [Dependency] private Gui _gui;
        [Dependency] private GameBBMediator _gameBbMediator;
        [Dependency] private Animator _animator;
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private Definitions _definitions;
        [Dependency] private QuestStateStorage _questStateStorage;
        [Dependency] private FacebookLogin _facebookLogin;
        [Dependency] private LocalizationData _localizationData;
        [Dependency("Player")] private Player _player;
        [Dependency("Opponent")] private AISportsman _opponent;
        [Dependency] private CommandProcessor _commandProcessor;
        [Dependency] private QuestEventsProcessor _questEventProcessor;

        private readonly List<QuestModel> _quests = new List<QuestModel>();
        private RoundLogicBase _roundLogic;
        private CampaignTierDef _currentTierDef;
        private StyleGroupDef _styleGroupDef;
        private StyleDef[] _styles;
        private StyleDef _currentStyleInGroup;
        private List<string> _actionIcons;

        /// <summary>
        /// Created in Awake and bound to the UIRootContext; the screen is kept as its Model.
        /// </summary>
        public RewardPVPContext ViewModel { get; private set; }

        [SerializeField]
        private Image[] _animatedImages;

        [SerializeField]
        private Image[] _staticImages;

        /// <summary>
        /// Both material arrays are indexed by result, 0 for a win, 1 for a loss and 2 for a draw,
        /// so each needs at least three entries.
        /// </summary>
        [SerializeField]
        private Material[] _animatedMaterials;

        [SerializeField]
        private Material[] _staticMaterials;

        /// <summary>
        /// Played only when a won match yields the per-fight perk bonus.
        /// </summary>
        [SerializeField]
        private Animation _bonusAnimation;

        private void Awake()
        {
            ViewModel = new RewardPVPContext(this);

            GetComponent<UIRootContext>().SetContext(ViewModel);

            ContainerHolder.Container.BuildUp(this);

            // Slot counts are fixed here, and UpdateStylesPanel writes into them by index, so a
            // style group must have no more than four styles and a style no more than three
            // actions.
            for (int i = 0; i < 4; ++i)
            {
                var style = new StyleContext();

                for (int j = 0; j < 3; ++j)
                {
                    style.Actions.Add(new BattleActionContext());
                }

                ViewModel.Styles.Add(style);
            }

            ViewModel.Actions.Add(new BattleActionContext());
            ViewModel.Actions.Add(new BattleActionContext());
            ViewModel.Actions.Add(new BattleActionContext());

            // Kept disabled so Update neither ticks quests nor reacts to Escape until Init runs.
            enabled = false;
        }

        public void Init()
        {
            // If the Gui holds a pause screen, it is resumed before the results are processed.
            var pauseScreen = _gui.Get<GamePauseScreen>();

            if (pauseScreen != null)
                pauseScreen.Resume();

            enabled = true;

            _eventSystem.enabled = true;

            // Sends the outcome, hits, points, blocks and the defend action flag as one command;
            // this comes before DoInit and Prepare, which then read revenue, style experience and
            // quest state from the shared logic.
            _commandProcessor.ExecuteCommand(new S.CommandPvpProcessResults()
            {
                Result = _gameBbMediator.RoundLogic.GetResultCode(),
                CurrentLevel = _gameBbMediator.CurrentLevelId,
                PlayerHits = _player.TotalBattleHits,
                PlayerPoints = _player.Points,
                OpponentPoints = _opponent.Points,
                OpponentHits = _opponent.TotalBattleHits,
                DefendActionUsed = _questEventProcessor.DefendActionUsed,
                Blocks = _player.Blocks
            });
            // StartCoroutine runs DoInit at once up to its first wait, so the quests are cleared
            // and rebuilt from storage before Prepare below merges server quest states into them.
            StartCoroutine(DoInit());
            _roundLogic = _gameBbMediator.RoundLogic;

            var result = _roundLogic.GetResultCode();

            ViewModel.Win = (result == S.EloRatingGameResult.GameResultWin);
            ViewModel.StyleExp = 0;
            ViewModel.ButtonsIsVisible = false;
            // A missing perk counts as zero; the product is truncated to int after multiplying,
            // so 1.5 per hit with 10 hits gives 15.
            ViewModel.BonusMoney = (int)((_sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.PerkMoneyForEveryHit) ?? 0) * _gameBbMediator.Player.TotalBattleHits);
            

            Prepare();

            int index;

            // Draw is the fallback: any result code other than a win or a loss picks index 2.
            if (result == S.EloRatingGameResult.GameResultWin)
            {
                ViewModel.WinOrLose = "result_victory";
                index = 0;
            }
            else if (result == S.EloRatingGameResult.GameResultLoose)
            {
                ViewModel.WinOrLose = "result_defeat";
                index = 1;
            }
            else
            {
                ViewModel.WinOrLose = "result_draw";
                index = 2;
            }

            foreach (var image in _staticImages)
            {
                image.material = _staticMaterials[index];
            }

            foreach (var image in _animatedImages)
            {
                image.material = _animatedMaterials[index];
            }

        }

        /// <summary>
        /// Fills the quest list right away and shows an empty revenue as a placeholder, then after
        /// half a second the real revenue and its experience, and after another second, on a win
        /// with the per-fight perk, the new bonus money.
        /// </summary>
        private IEnumerator DoInit()
        {
            ViewModel.Quests.Clear();
            _quests.Clear();

            var emptyRevenueDef = new RevenueDef();
            var emptyRevenueModel = new RevenueModel(emptyRevenueDef);
            ViewModel.Revenue = emptyRevenueModel.ViewModel;

            var quests = _questStateStorage.QuestState;

            foreach (var state in quests)
            {
                QuestDef def;
                // A missing definition leaves def null, and the QuestModel is still created with
                // it.
                _definitions.QuestsById.TryGetValue(state.Id, out def);

                var model = new QuestModel(state, def);
                _quests.Add(model);
                ViewModel.Quests.Add(model.ViewModel);
            }

            yield return new WaitForSeconds(0.5f);

            // The revenue is read from the shared logic only after the results command sent in
            // Init.
            var revenue = _sharedLogicCore.Context.CampaignModule.GetRevenue(_gameBbMediator.RoundLogic.GetResultCode(), _gameBbMediator.CurrentLevelId);
            var revenueModel = new RevenueModel(revenue);
            ViewModel.Revenue = revenueModel.ViewModel;
            ViewModel.RewardExp = revenue.Exp;

            yield return new WaitForSeconds(1.0f);

            if (_gameBbMediator.RoundLogic.GetResultCode() == S.EloRatingGameResult.GameResultWin)
            {
                var bonusMoney = _sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.PerkMoneyForPvpFight);

                if (bonusMoney != null)
                {
                    _bonusAnimation.Play();
                    // This overwrites the per-hit bonus set in Init; the cast truncates, so 12.9
                    // gives 12.
                    ViewModel.BonusMoney = (int)bonusMoney.Value;
                }
            }
        }

        /// <summary>
        /// Started by the experience info animation; one second later it shows the buttons, and
        /// only then is the style experience applied.
        /// </summary>
        private IEnumerator SetButtonsVisible()
        {
            yield return new WaitForSeconds(1.0f);

            ViewModel.ButtonsIsVisible = true;

            TryApplyStyleBoostPerk();
        }

        public void OnSidePartsAppearedByAnim()
        {
        }

        /// <summary>
        /// Reads the current tier, style and style group from the shared logic and derives the
        /// bars; a style from 100 to 250 with group experience 180 gives TotalDeltaExp 150,
        /// CurrentDeltaExp 80 and no upgrade. First throws if no tier or style definition matches.
        /// </summary>
        private void Prepare()
        {
            var campaignTier = _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef().Tier;
            // Kept for GetStyleExp, which UpdateStylesPanel and TryApplyStyleBoostPerk call later.
            _currentTierDef = _definitions.LevelTiers.First(x => x.Tier == campaignTier);
            var currentStyleGroup = _sharedLogicCore.Context.StyleModule.CurrentStyleGroup;
            var currentStyle = _sharedLogicCore.Context.StyleModule.CurrentStyle;
            ViewModel.StyleGroupCurrentExp = _sharedLogicCore.Context.StyleModule.GetStyleGroupExp(currentStyleGroup);
            var style = _definitions.Styles.First(x => x.Id == currentStyle);
            ViewModel.CurrentStyle = style.Name;
            ViewModel.StyleMinExp = style.MinExp;
            ViewModel.StyleMaxExp = style.MaxExp;

            ViewModel.TotalDeltaExp = ViewModel.StyleMaxExp - ViewModel.StyleMinExp;
            ViewModel.CurrentDeltaExp = ViewModel.StyleGroupCurrentExp - ViewModel.StyleMinExp;

            // UpdateStylesPanel waits one frame before it reads anything.
            StartCoroutine(UpdateStylesPanel());

            ViewModel.StyleGroupUpgradeAvailable = ViewModel.CurrentDeltaExp >= ViewModel.TotalDeltaExp;

            var pvpQuests = _sharedLogicCore.Context.Queries.PvpQuestStates;

            // Pairs client and server quests by position and stops at the shorter list. Where the
            // ids differ, the client quest is marked done by setting Completed to its definition's
            // Amount; where they match, the server state replaces the client one. The indexer
            // throws if a mismatched client quest has no definition.
            for (int i = 0; i < _quests.Count && i < pvpQuests.Count; ++i)
            {
                var clientQuestState = _quests[i].State;
                var serverQuestState = pvpQuests[i];

                if (serverQuestState.Id != clientQuestState.Id)
                {
                    clientQuestState.Completed = _definitions.QuestsById[clientQuestState.Id].Amount;

                    _quests[i].State = clientQuestState;
                }
                else
                {
                    _quests[i].State = serverQuestState;
                }
            }
        }

        /// <summary>
        /// Fills the style slots from the current style group's definitions and copies the current
        /// style's actions into the three highlighted slots.
        /// </summary>
        private IEnumerator UpdateStylesPanel()
        {
            yield return null;

            _styleGroupDef = _definitions.StyleGroups.FirstOrDefault(x => x.Id == _sharedLogicCore.Context.StyleModule.CurrentStyleGroup);
            _styles = _sharedLogicCore.Defs.Styles.Where(x => x.GroupId == _styleGroupDef.Id).ToArray();
            _currentStyleInGroup = _sharedLogicCore.Context.StyleModule.CurrentStyleInGroup(_styleGroupDef.Id);
            _actionIcons = SortActionIcons();

            // Groups the non-mastered action names and orders the groups by count, so a group's
            // position becomes its highlighted slot; names A, B, A give B (once) at slot 0 and A
            // (twice) at slot 1.
            var dublicates = _actionIcons.GroupBy(g => g).OrderBy(g => g.Count()).ToList();

            for (var i = 0; i < _styles.Length; ++i)
            {

                var style = _styles[i];
                var lockerContext = new LockerModel(style.LockerId).ViewModel;
                var propertyContext = new PropertyModel(style.PropertyId).ViewModel;
                var styleGroupCurrentExp = _sharedLogicCore.Context.StyleModule.GetStyleGroupExp(_styleGroupDef.Id);
                var styleCollectedExp = GetStyleExp();

                var styleContext = ViewModel.Styles.GetItem(i);
                styleContext.Name = style.Name;
                styleContext.Description = style.Description;
                styleContext.Locker = lockerContext;
                styleContext.Property = propertyContext;
                styleContext.StyleId = style.Id;
                styleContext.Interactable = !lockerContext.Locked && propertyContext.Owned;
                styleContext.MinExp = style.MinExp;
                styleContext.MaxExp = style.MaxExp;
                styleContext.TotalDeltaExp = style.MaxExp - style.MinExp;
                // Measured from the style's minimum, as TotalDeltaExp is, less the match
                // experience, which TryApplyStyleBoostPerk later adds back.
                styleContext.CurrentDeltaExp = styleGroupCurrentExp - style.MinExp - styleCollectedExp;
                // IsMaxExp holds once group experience reaches the style's maximum and
                // IsInProgress once it reaches the minimum; with 180, a style from 100 to 250 is
                // in progress but not maxed.
                styleContext.IsMaxExp = style.MaxExp - styleGroupCurrentExp <= 0;
                styleContext.IsInProgress = style.MinExp - styleGroupCurrentExp <= 0;
                // Every style except the one StyleModule reports as current in the group is marked
                // Locked.
                styleContext.Locked = _currentStyleInGroup.Id != style.Id;

                for (var j = 0; j < style.Actions.Length; ++j)
                {
                    var battleActionType = style.Actions[j];

                    var actionContext = ViewModel.Styles.GetItem(i).Actions.GetItem(j);
                    actionContext.Type = battleActionType;

                    var battleActionDef = _definitions.ActionDefs.First(x => x.Type == battleActionType);
                    // Removing "Mastered" from the type name lets a mastered action share its
                    // TypeString with the base action, so it can match a key from the grouped
                    // names.
                    actionContext.TypeString = battleActionType.ToString().Replace("Mastered", string.Empty);
                    actionContext.Name = battleActionDef.Name;
                    actionContext.Description = battleActionDef.Description;
                    actionContext.Mastered = battleActionDef.Mastered;

                    actionContext.IsUnlocked = _sharedLogicCore.Context.Queries.OpenedActions.Any(x => x.Type == battleActionType);
                    actionContext.IsLearned = _sharedLogicCore.Context.TutorialModule.IsActionLearned(battleActionType);
                    actionContext.IsStyleInProgress = styleContext.IsInProgress;

                    // Only the current style's actions reach the highlighted slots, each going to
                    // the slot whose group key equals its TypeString, so a later matching action
                    // overwrites an earlier one there.
                    if (styleContext.StyleId == _currentStyleInGroup.Id)
                    {
                        for (int k = 0; k < dublicates.Count; k++)
                        {
                            if (actionContext.TypeString == dublicates[k].Key)
                            {
                                ViewModel.Actions.GetItem(k).CopyValuesFrom(actionContext);
                            }
                        }
                    }
                }
            }

            // Highlighted slot i takes IsStyleInProgress from style slot i, pairing the first
            // three slots of each list by position.
            for (var i = 0; i < 3; ++i)
            {
                ViewModel.Actions.GetItem(i).IsStyleInProgress = ViewModel.Styles.GetItem(i).IsInProgress;
            }
        }

        /// <summary>
        /// Lists the type name of every non-mastered action across the group's styles in style
        /// order, keeping repeats so the grouping can count them.
        /// </summary>
        private List<string> SortActionIcons()
        {
            List<string> sortableIcons = new List<string>();

            for (int i = 0; i < _styles.Length; i++)
            {
                for (int j = 0; j < _styles[i].Actions.Length; j++)
                {
                    var battleActionDef = _definitions.ActionDefs.First(x => x.Type == _styles[i].Actions[j]);

                    if (!battleActionDef.Mastered)
                    {
                        sortableIcons.Add(battleActionDef.Type.ToString());
                    }
                }
            }

            return sortableIcons;
        }

        /// <summary>
        /// Picks the tier's win or loss style experience; a draw takes the loss value.
        /// </summary>
        private int GetStyleExp()
        {
            var styleCollectedExp = _gameBbMediator.RoundLogic.GetResultCode() == S.EloRatingGameResult.GameResultWin ? _currentTierDef.WinStyleExp : _currentTierDef.LooseStyleExp;
            return styleCollectedExp;
        }

        /// <summary>
        /// Reads the perk coefficient anew; without the perk, StyleExp stays equal to the tier
        /// value from GetStyleExp.
        /// </summary>
        private void TryApplyStyleBoostPerk()
        {
            var styleCollectedExp = GetStyleExp();

            ViewModel.StyleExp = styleCollectedExp;

            var coeffOnWin = _sharedLogicCore.Context.PerkModule.GetPercCoeff(S.PerkType.PerkStyleBoost);

            if (coeffOnWin != null)
            {
                // With the perk, StyleExp is scaled, for example 40 times 1.25 gives 50.
                ViewModel.StyleExp = Mathf.RoundToInt(ViewModel.StyleExp * coeffOnWin.Value);
            }

            // With or without the perk, every style bar gets back the unscaled match experience
            // that UpdateStylesPanel took off.
            for (int i = 0; i < ViewModel.Styles.ItemsCount; ++i)
            {
                ViewModel.Styles.GetItem(i).CurrentDeltaExp += styleCollectedExp;
            }
        }

        private void Update()
        {
            // Quests tick each frame only while the component is enabled, which Init switches on.
            for (var i = 0; i < _quests.Count; ++i)
                _quests[i].Update();

            // Escape acts like the Continue button, but only when no Gui dialog is visible.
            if (Input.GetKeyDown(KeyCode.Escape) && !_gui.AnyVisibleDialog)
                Continue();
        }

        /// <summary>
        /// Animation callback; starts the one second delay before the buttons appear.
        /// </summary>
        public void OnExpInfoAppearedByAnim()
        {
            StartCoroutine(SetButtonsVisible());
        }

        [BindableMethod]
        public void Continue()
        {
            // Hides the screen before the mediator tears down the battle.
            _gui.Hide(gameObject);

            _gameBbMediator.CleanUpAndExitFromBattle();
        }

        [BindableMethod]
        public void Restart()
        {
            // The screen and the stats screen are hidden only if RestartLevel returns true; on
            // false the results stay up.
            if (_gameBbMediator.RestartLevel())
            {
                _gui.Hide(gameObject);
                _gui.Hide<PlayerStatsScreen>();
            }
        }

        [BindableMethod]
        public void ShareOnFB()
        {
            // The localized description gets the opponent's name and both players' points, in that
            // order, as format arguments; _roundLogic is set in Init, so sharing needs Init to
            // have run.
            _facebookLogin.Share(_localizationData.Get("share_win_pvp_cap"), string.Format(_localizationData.Get("share_win_pvp_desc"), _opponent.ViewModel.Name, _roundLogic.GetPlayerPoints(), _roundLogic.GetOpponentPoints()), _localizationData.Get("share_win_pvp_img"));
        }
    }
}
