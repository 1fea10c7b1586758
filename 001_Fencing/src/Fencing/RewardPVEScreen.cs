/*
 * Shows the rewards after a PVE bout and lets the player leave or restart. Awake builds a fixed
 * view-model skeleton and disables the component. Init does the real setup: it reads the round
 * result, picks materials and reward totals from either the tower or the campaign branch, and
 * submits the match-results command. It then plays the credits clip and starts concurrent
 * coroutines that fill credits, the flawless bonus and the style panel. Animation events, Update
 * and a three-second fail-safe together decide when the exp figures appear and when Continue
 * becomes allowed. Clicking jumps the playing clip to its end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using DG.Tweening;
using FacebookIntegration;
using PestelLib.Localization;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicClient;
using S;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Fencing
{
    /// <summary>
    /// Receives pointer clicks on the screen itself so a click can skip the running animation.
    /// </summary>
    public class RewardPVEScreen : MonoBehaviour, IPointerClickHandler
    {
        /// <summary>
        /// Created in Awake and bound to the UIRootContext, so every property set on it is what the
        /// UI displays.
        /// </summary>
        private RewardPVEContext _viewModel;
        [SerializeField] private float _bonusRewardSpawnDelay = 1f;
        [SerializeField] private float _delayBeforeContinue = 1f;
        [SerializeField] private float _delayBeforeUnlockSfx = 1f;
        [SerializeField] private AnimationClip _creditsAnim;
        /// <summary>
        /// Both material arrays are indexed by the result id chosen in Init (0 win, 1 defeat, 2
        /// draw), so each needs at least three entries.
        /// </summary>
        [SerializeField] private Image[] _animatedImages;
        [SerializeField] private Image[] _staticImages;
        [SerializeField] private Material[] _animatedMaterials;
        [SerializeField] private Material[] _staticMaterials;

        [Dependency] private EventSystem _eventSystem;
        [Dependency] private LocalizationData _localizationData;
        [Dependency] private Definitions _definitions;
        [Dependency] protected PestelLib.UI.Gui Gui;
        [Dependency] private SharedLogicCore _sharedLogicCore;
        [Dependency] private GameBBMediator _gameBbMediator;
        [Dependency] private Money _money;
        [Dependency] private FacebookLogin _facebookLogin;
        /// <summary>
        /// Player and opponent are resolved by name from the container, so both named registrations
        /// must exist before BuildUp runs in Awake.
        /// </summary>
        [Dependency("Player")] private Player _player;
        [Dependency("Opponent")] private AISportsman _opponent;
        [Dependency] private CommandProcessor _commandProcessor;
        [SerializeField] private Animation _flawlessRewardAnimation;

        [Dependency] private QuestEventsProcessor _questEventProcessor;

        private Animation _animation;
        /// <summary>
        /// Null means AllowContinue has not been scheduled by Update since the last Reset, and
        /// Update uses that to start it only once.
        /// </summary>
        private Coroutine _continueRoutine;
        /// <summary>
        /// Kept so Update can stop the fail-safe once the exp bar reports completion.
        /// </summary>
        private Coroutine _failSafeRoutine;
        private Queue<BattleResultBonusContext> _rewardsQueue = new Queue<BattleResultBonusContext>();

        private CampaignTierDef _currentTierDef;
        private StyleDef _currentStyleDef;
        private bool _isContinue;
        private StyleGroupDef _styleGroupDef;
        private StyleDef[] _styles;
        private StyleDef _currentStyleInGroup;
        private List<string> _actionIcons;
        /// <summary>
        /// Reward totals worked out in Init and pushed to the view model later, after the credits
        /// clip or the exp animation event.
        /// </summary>
        private int _totalIngameReward;
        private int _totalRewardExp;
        /// <summary>
        /// Bar values compared against 100 in AllowContinue and FillExpInfo to decide whether the
        /// cup unlocks.
        /// </summary>
        private int _targetProgressBarValue;
        private int _initialProgressBarValue;
        /// <summary>
        /// Non-null while SkipAnimation runs; OnPointerClick ignores clicks until it clears.
        /// </summary>
        private Coroutine _transitionRoutine;
        /// <summary>
        /// Cached in Init; until then GetStyleExp returns 0 because this is null.
        /// </summary>
        private RoundLogicBase _roundLogic;

        private void Awake()
        {
            // The context is attached before BuildUp, so the dependency fields are still null at
            // this point and must not be used yet.
            _viewModel = new RewardPVEContext(this);
            GetComponent<UIRootContext>().SetContext(_viewModel);
            ContainerHolder.Container.BuildUp(this);

            _animation = GetComponent<Animation>();

            // UpdateStylesPanel fills these slots by index, so four style slots with three action
            // slots each is the most the panel can show.
            for (int i = 0; i < 4; i++)
            {
                StyleContext styleGroup = new StyleContext();

                for (int j = 0; j < 3; j++)
                {
                    styleGroup.Actions.Add(new BattleActionContext(null));
                }

                _viewModel.Styles.Add(styleGroup);
            }

            // Three summary action slots that UpdateStylesPanel fills from the current style.
            _viewModel.Actions.Add(new BattleActionContext(null));
            _viewModel.Actions.Add(new BattleActionContext(null));
            _viewModel.Actions.Add(new BattleActionContext(null));

            _viewModel.StyleGroupUpgradeAvailable = false;

            // Stays disabled so Update does not poll reward state until Init is called.
            enabled = false;
        }

        public void Init()
        {
            // Enabling the component starts Update, which from now on watches the exp bar and the
            // Escape key.
            enabled = true;
            _eventSystem.enabled = true;
            _roundLogic = _gameBbMediator.RoundLogic;
            // Clears flags and the continue handle left over from the previous showing before new
            // values are written.
            Reset();

            var result = _gameBbMediator.RoundLogic.GetResultCode();
            int resultID;
            if (result == EloRatingGameResult.GameResultWin)
            {
                _viewModel.WinOrLose = "result_victory";
                resultID = 0;
            }
            else if (result == EloRatingGameResult.GameResultLoose)
            {
                _viewModel.WinOrLose = "result_defeat";
                resultID = 1;
            }
            else
            {
                _viewModel.WinOrLose = "result_draw";
                resultID = 2;
            }
            // Tints every static and animated image with the material for this result.
            for(int i = 0; i < _staticImages.Length; i++)
            {
                _staticImages[i].material = _staticMaterials[resultID];
            }
            for(int i = 0; i < _animatedImages.Length; i++)
            {
                _animatedImages[i].material = _animatedMaterials[resultID];
            }
            _viewModel.Money = _money.ViewModel;

            _viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
            _viewModel.WinInTutorial = _gameBbMediator.RoundLogic.IsFirstBattle();

            var currentTier = _gameBbMediator.CurrentLevel.Def.Tier;
            // First throws if no tier definition matches the level's tier, so the definitions must
            // contain it.
            _currentTierDef =
                _definitions.LevelTiers.First(x => x.Tier == currentTier);

            var currentStyle = _sharedLogicCore.Context.StyleModule.CurrentStyle;
            _currentStyleDef = _definitions.Styles.First(x => x.Id == currentStyle);

            _viewModel.CurrentStyle = _currentStyleDef.Name;
            _viewModel.StyleMinExp = _currentStyleDef.MinExp;
            _viewModel.StyleMaxExp = _currentStyleDef.MaxExp;

            // Width of the current style's exp range; for example min 100 and max 300 give 200,
            // which FillCreditsInfo compares against.
            var totalDeltaExp = _viewModel.StyleMaxExp - _viewModel.StyleMinExp;
            _viewModel.TotalDeltaExp = totalDeltaExp;

            // Tower levels show leaderboard points instead of exp and coins, hide the style panel
            // and never offer a restart.
            if (_gameBbMediator.CurrentLevel.Def.CampaignSection == CampaignSection.CampaignSectionMkTower)
            {
                _viewModel.IsTowerReward = true;
                _viewModel.IsStyleAvailable = false;
                _viewModel.RestartAvailable = false;

                if (result == EloRatingGameResult.GameResultWin)
                {
                    _viewModel.RewardIngameBase = _sharedLogicCore.Context.MkTowerModule.LastWinLeaderboardPointsBonus;
                }
                else
                {
                    _viewModel.RewardIngameBase = 0;
                }

                _totalRewardExp = 0;
                // The leaderboard total is cast to int; with no exp due, Update schedules
                // AllowContinue on its first frame.
                _totalIngameReward = (int)_sharedLogicCore.Context.MkTowerModule.LeaderbardPoints;
            }
            else
            {
                // The style panel only appears once the StyleGroups menu has been visited.
                _viewModel.IsStyleAvailable =
                    _sharedLogicCore.Context.PlayerIdentity.IsMenuVisited("StyleGroups");
                // Restart is offered only for levels that allow it and only after a defeat or
                // draw.
                _viewModel.RestartAvailable = _gameBbMediator.CurrentLevel.Def.RestartAvailable &&
                                              result != EloRatingGameResult.GameResultWin;

                // The coefficient is multiplied by the hits before the product is truncated, so
                // 1.5 with 10 hits gives 15 and 0.5 with 3 hits gives 1. When there is no perk,
                // the null falls back to 0.
                var ingamePercentBoots = (int)((_sharedLogicCore.Context.PerkModule.GetPercCoeff(PerkType.PerkMoneyForEveryHit) ??
                                               0f) * _gameBbMediator.Player.TotalBattleHits);
                var campaignModule = _sharedLogicCore.Context.CampaignModule;

                var revenue = campaignModule.GetRevenue(_roundLogic.GetResultCode(), _gameBbMediator.CurrentLevelId);
                _viewModel.RewardExp = revenue.Exp;
                _viewModel.RewardIngameBase = revenue.Ingame + ingamePercentBoots;

                // RewardExp is set from revenue above and then zeroed here, so the screen starts
                // from zero and FillExpInfo later writes the real total.
                _viewModel.RewardIngameTotal = 0;
                _viewModel.RewardExp = 0;
                // Always 0, so the exp total equals the campaign revenue exp.
                int expPercentBoost = 0;

                _totalRewardExp = revenue.Exp + expPercentBoost;

                int flawlessReward =
                _sharedLogicCore.Context.CampaignModule.GetFlawlessVictoryRevenueBonus(_gameBbMediator.CurrentLevel.Def, _roundLogic.GetResultCode(), _opponent.Points, _opponent.Hits);
                // For example a base of 50 plus a flawless bonus of 20 gives 70, which
                // FillCreditsInfo shows once the credits clip ends.
                _totalIngameReward = _viewModel.RewardIngameBase + flawlessReward;
            }

            // This numbering differs from the material index above: draw 0, defeat 1, Player2Lose
            // 2, win 3. Any other result keeps the previous value.
            switch (result)
            {
                case EloRatingGameResult.GameResultDraw:
                    _viewModel.GameResult = 0;
                    break;
                case EloRatingGameResult.GameResultLoose:
                    _viewModel.GameResult = 1;
                    break;
                case EloRatingGameResult.Player2Lose:
                    _viewModel.GameResult = 2;
                    break;
                case EloRatingGameResult.GameResultWin:
                    _viewModel.GameResult = 3;
                    break;
            }

            var animationClipName = _creditsAnim.name;
            _animation.Play(animationClipName);

            MasterAudio.PlaySound("Postmatch_1");

            // The clip length becomes the delay for FillCreditsInfo, so the totals appear as the
            // credits animation finishes.
            var animLength = _animation[animationClipName].length;

            // The revenue, bonus and tower points above are read before this command is executed.
            _commandProcessor.ExecuteCommand(new S.CommandPvpProcessResults
            {
                Result = _gameBbMediator.RoundLogic.GetResultCode(),
                CurrentLevel = _gameBbMediator.CurrentLevelId,
                PlayerHits = _player.TotalBattleHits,
                PlayerPoints = _player.Points,
                OpponentPoints = _opponent.Points,
                OpponentHits = _opponent.TotalBattleHits,
                DefendActionUsed = _questEventProcessor.DefendActionUsed,
                Blocks = _player.Blocks,
            });

            StartCoroutine(FillCreditsInfo(animLength));

            // The handle is stored so Update can stop this coroutine; the other coroutines run on
            // their own.
            _failSafeRoutine = StartCoroutine(FailSafeContinue());
            StartCoroutine(ShowFlawlessVictory());
            StartCoroutine(UpdateStylesPanel());
        }

        /// <summary>
        /// Waits half a second, then recomputes the flawless bonus with the same arguments as Init
        /// and plays its animation, even when the bonus is 0.
        /// </summary>
        private IEnumerator ShowFlawlessVictory()
        {
            yield return new WaitForSeconds(0.5f);

            int flawlessReward = 
                _sharedLogicCore.Context.CampaignModule.GetFlawlessVictoryRevenueBonus(_gameBbMediator.CurrentLevel.Def, _roundLogic.GetResultCode(), _opponent.Points, _opponent.Hits);

            _flawlessRewardAnimation.gameObject.SetActive(true);
            _viewModel.FlawlessVictoryBonus = flawlessReward;
            _flawlessRewardAnimation.Play();
        }

        private IEnumerator UpdateStylesPanel()
        {
            // Waits one frame, so the panel is filled after Init has returned.
            yield return null;

            _styleGroupDef = _definitions.StyleGroups.FirstOrDefault(x => x.Id == _sharedLogicCore.Context.StyleModule.CurrentStyleGroup);
            _styles = _sharedLogicCore.Defs.Styles.Where(x => x.GroupId == _styleGroupDef.Id).ToArray();
            _currentStyleInGroup = _sharedLogicCore.Context.StyleModule.CurrentStyleInGroup(_styleGroupDef.Id);
            // Non-mastered action type names of every style in the group, duplicates kept so
            // grouping can count them.
            _actionIcons = SortActionIcons();

            // Groups are ordered by how many styles use an action, fewest first; group k is copied
            // into summary slot k.
            var groupsByAction =
                    _actionIcons.GroupBy(g => g)
                        .OrderBy(Enumerable.Count)
                        .ToList();

            // Fills one style per frame because of the yield at the end of the loop body.
            for (int i = 0; i < _styles.Length; i++)
            {
                var styleDef = _styles[i];
                var lockerContext = new LockerModel(styleDef.LockerId).ViewModel;
                var propertyContext = new PropertyModel(styleDef.PropertyId).ViewModel;
                var styleExp = _sharedLogicCore.Context.StyleModule.GetStyleGroupExp(_styleGroupDef.Id);
                var styleExpGain = GetStyleExp();
                var styleContext = _viewModel.Styles.GetItem(i);
                styleContext.Name = styleDef.Name;
                styleContext.Description = styleDef.Description;
                styleContext.Locker = lockerContext;
                styleContext.Property = propertyContext;
                styleContext.StyleId = styleDef.Id;
                // A style is selectable only when its locker is open and the property is owned.
                styleContext.Interactable = !lockerContext.Locked && propertyContext.Owned;
                styleContext.MinExp = styleDef.MinExp;
                styleContext.MaxExp = styleDef.MaxExp;
                styleContext.TotalDeltaExp = styleDef.MaxExp - styleDef.MinExp;
                // Measured from the style's minimum, as TotalDeltaExp is. The gain from this bout
                // is subtracted so the bar starts at its value before the match.
                // TryApplyStyleBoostPerk adds the gain back later.
                styleContext.CurrentDeltaExp = styleExp - styleDef.MinExp - styleExpGain;
                // For example min 100, max 300 and exp 320 make both flags true; exp 80 makes both
                // false.
                styleContext.IsMaxExp = styleDef.MaxExp - styleExp <= 0;
                styleContext.IsInProgress = styleDef.MinExp - styleExp <= 0;
                // Unlike the locker, Locked marks every style in the group except the current one.
                styleContext.Locked = _currentStyleInGroup.Id != styleDef.Id;

                for (int j = 0; j < styleDef.Actions.Length; j++)
                {
                    var battleActionContext = _viewModel.Styles.GetItem(i).Actions.GetItem(j);
                    var battleActionType = styleDef.Actions[j];
                    battleActionContext.Type = battleActionType;
                    var battleActionDef = _definitions.ActionDefs.First(x => x.Type == battleActionType);
                    // Stripping Mastered makes a mastered action's name equal its base action's
                    // name, so both match the same group key below.
                    battleActionContext.TypeString = battleActionType.ToString().Replace("Mastered", string.Empty);
                    battleActionContext.Name = battleActionDef.Name;
                    battleActionContext.Description = battleActionDef.Description;
                    battleActionContext.Mastered = battleActionDef.Mastered;
                    battleActionContext.IsUnlocked = _sharedLogicCore.Context.Queries.OpenedActions.Any(x => x.Type == battleActionType);
                    battleActionContext.IsLearned = _sharedLogicCore.Context.TutorialModule.IsActionLearned(battleActionType);
                    battleActionContext.IsStyleInProgress = styleContext.IsInProgress;

                    // Only the current style's actions reach the summary slots, each placed in the
                    // slot of the group whose key equals its base name.
                    if (styleContext.StyleId == _currentStyleInGroup.Id)
                    {
                        for (int k = 0; k < groupsByAction.Count; k++)
                        {
                            var baseActionId = battleActionContext.TypeString;

                            if (baseActionId == groupsByAction[k].Key)
                            {
                                _viewModel.Actions.GetItem(k).CopyValuesFrom(battleActionContext);
                            }
                        }
                    }
                }
                yield return null;
            }

            // Summary slot i takes the progress flag of style slot i by index, not from the style
            // its action came from.
            for (int i = 0; i < 3; i++)
            {
                _viewModel.Actions.GetItem(i).IsStyleInProgress = _viewModel.Styles.GetItem(i).IsInProgress;
            }
        }

        /// <summary>
        /// Builds the list that UpdateStylesPanel groups. Mastered actions are left out, so only
        /// base names become group keys.
        /// </summary>
        private List<string> SortActionIcons()
        {
            List<string> newList = new List<string>();
            for (int i = 0; i < _styles.Length; i++)
            {
                for (int k = 0; k < _styles[i].Actions.Length; k++)
                {
                    var battleActionDef = _definitions.ActionDefs.First(x => x.Type == _styles[i].Actions[k]);
                    if (!battleActionDef.Mastered)
                        newList.Add(battleActionDef.Type.ToString());
                }
            }
            return newList;
        }

        /// <summary>
        /// Runs from FillCreditsInfo after the credits clip, moving each style bar from its
        /// pre-match value to the post-match one.
        /// </summary>
        private void TryApplyStyleBoostPerk()
        {
            //apply style exp
            var styleExp = GetStyleExp();
            _viewModel.StyleExp = styleExp;

            var perkStyleBoost = _sharedLogicCore.Context.PerkModule.GetPercCoeff(PerkType.PerkStyleBoost);
            // When the perk is active, the displayed StyleExp is scaled, for example 20 exp with a
            // coefficient of 1.5 gives 30. The style bars get the unscaled gain back either way.
            if (perkStyleBoost != null)
                _viewModel.StyleExp = Mathf.RoundToInt(_viewModel.StyleExp * perkStyleBoost.Value);
            foreach (var styleContext in _viewModel.Styles.Items)
            {
                styleContext.CurrentDeltaExp += styleExp;
            }

        }

        /// <summary>
        /// A win gives the tier's WinStyleExp, and a defeat or draw gives LooseStyleExp. The result
        /// is 0 when there is no current tier or before Init has cached the round logic.
        /// </summary>
        private int GetStyleExp()
        {
            var tierDef = _sharedLogicCore.Context.CampaignModule.GetCurrentTierDef();
            if (tierDef != null && _roundLogic != null)
            {
                var styleExp = _roundLogic.GetResultCode() == EloRatingGameResult.GameResultWin
                   ? tierDef.WinStyleExp
                   : tierDef.LooseStyleExp;

                return styleExp;
            }
            return 0;
        }

        /// <summary>
        /// Called on both exits and at the start of Init. Clearing _continueRoutine lets Update
        /// schedule AllowContinue again, and clearing _isContinue blocks Escape until the exp info
        /// reappears.
        /// </summary>
        private void Reset()
        {
            _flawlessRewardAnimation.gameObject.SetActive(false);
            _viewModel.FlawlessVictoryBonus = 0;
            _viewModel.RewardExp = 0;
            _viewModel.RewardIngameBase = 0;
            _viewModel.RewardIngameTotal = 0;
            _viewModel.IsCupUnlocked = false;
            _viewModel.IsCupUnlockedFirst = false;
            _viewModel.IsTowerReward = false;
            _viewModel.WinInTutorial = false;
            _viewModel.IsContinueAllowed = false;
            _viewModel.IsExpBarReachedTarget = false;
            _viewModel.StyleExp = 0;
            
            _continueRoutine = null;
            _isContinue = false;
        }

        private void Update()
        {
            // The bar counts as done when no exp is due (tower bouts) or when the view reports it
            // reached its target.
            bool progressBarFilled = _totalRewardExp <= 0 || _viewModel.IsExpBarReachedTarget;
            if (progressBarFilled && _continueRoutine == null)
            {
                // Stopping the fail-safe here prevents a second AllowContinue from it; the
                // _continueRoutine check keeps Update to one start per showing.
                StopCoroutine(_failSafeRoutine);
                _continueRoutine = StartCoroutine(AllowContinue());
            }

            // Escape acts like Continue only after the exp info has appeared and while no dialog
            // is open.
            if (Input.GetKeyDown(KeyCode.Escape) && !Gui.AnyVisibleDialog && _isContinue)
            {
                Continue();
            }
        }

        /// <summary>
        /// If the bar never reports reaching its target, Continue still becomes allowed after three
        /// seconds plus AllowContinue's delays.
        /// </summary>
        private IEnumerator FailSafeContinue()
        {
            yield return new WaitForSeconds(3f);
            yield return StartCoroutine(AllowContinue());
        }

        private IEnumerator AllowContinue()
        {
            // True only when the bar crosses 100 from below; for example 80 to 120 gives true,
            // while 100 to 120 gives false.
            bool isCupUnlockedFirst = _initialProgressBarValue < _targetProgressBarValue && _targetProgressBarValue >= 100;
            if (isCupUnlockedFirst)
            {
                yield return new WaitForSeconds(_delayBeforeUnlockSfx);
                _viewModel.IsCupUnlockedFirst = true;

                // The jingle plays only when exp was actually shown, since RewardExp stays 0 until
                // FillExpInfo.
                if (_viewModel.RewardExp > 0)
                {
                    MasterAudio.PlaySound("RewardJingle_01");
                }
            }

            yield return new WaitForSeconds(_delayBeforeContinue);
            _viewModel.IsContinueAllowed = true;
        }

        /// <summary>
        /// Waits for the credits clip length passed in by Init, then pushes the coin total and
        /// style exp.
        /// </summary>
        private IEnumerator FillCreditsInfo(float delay)
        {
            yield return new WaitForSeconds(delay);

            _viewModel.RewardIngameTotal = _totalIngameReward;
            TryApplyStyleBoostPerk();
            var currentTier = _sharedLogicCore.Context.StyleModule.CurrentStyleGroup;
            _viewModel.StyleGroupCurrentExp = _sharedLogicCore.Context.StyleModule.GetStyleGroupExp(currentTier);
            // Upgrade becomes available when exp into the range reaches its width; for example min
            // 100, max 300 and exp 320 give 220, which is at least 200.
            _viewModel.CurrentDeltaExp = _viewModel.StyleGroupCurrentExp - _viewModel.StyleMinExp;
            _viewModel.StyleGroupUpgradeAvailable = _viewModel.CurrentDeltaExp >= _viewModel.TotalDeltaExp;
        }

        /// <summary>
        /// Reached from the exp animation event or from SkipAnimation, whichever comes first; the
        /// cup flag is set once the bar target reaches 100.
        /// </summary>
        public void FillExpInfo()
        {
            _viewModel.RewardExp = _totalRewardExp;
            _viewModel.RelativeExpToUnlock = _targetProgressBarValue;

            if (_targetProgressBarValue >= 100)
            {
                _viewModel.IsCupUnlocked = true;
            }
        }

        [BindableMethod]
        public void Continue()
        {
            // Reset runs before the battle is finished, so the screen is clean if shown again; the
            // crowd and environment buses are unmuted on the way out.
            Reset();
            Gui.Hide(gameObject);
            _gameBbMediator.FinishBattle();
            MasterAudio.UnmuteBus("Crowd");
            MasterAudio.UnmuteBus("Environment");
        }

        [BindableMethod]
        public void Restart()
        {
            // When RestartLevel returns false, nothing is reset and the screen stays visible.
            if (_gameBbMediator.RestartLevel())
            {
                Reset();
                Gui.Hide(gameObject);
                Gui.Hide<PlayerStatsScreen>(false);
            }
        }

        /// <summary>
        /// Animation event: shows the exp figures and from then on lets Escape continue.
        /// </summary>
        public void OnExpInfoAppearedByAnim()
        {
            FillExpInfo();
            _isContinue = true;
        }

        /// <summary>
        /// Animation event: the second post-match sound plays only if the style panel or some exp
        /// is shown.
        /// </summary>
        public void OnSidePartsAppearedByAnim()
        {
            if (_viewModel.IsStyleAvailable || _viewModel.RewardExp > 0)
            {
                MasterAudio.PlaySound("Postmatch_2");
            }
        }

        /// <summary>
        /// Clicks during a skip are ignored; otherwise the first state found playing is skipped.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (_transitionRoutine != null)
            {
                return;
            }

            if (_animation.isPlaying)
            {
                foreach (AnimationState state in _animation)
                {
                    if (_animation.IsPlaying(state.name))
                    {
                        _transitionRoutine = StartCoroutine(SkipAnimation(state.name));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Setting normalized time to 1 jumps the state to its end. After one frame, the exp info
        /// is filled if the bar target was not already applied.
        /// </summary>
        private IEnumerator SkipAnimation(string stateName)
        {
            _animation[stateName].normalizedTime = 1f;
            yield return null;
            if (_viewModel.RelativeExpToUnlock != _targetProgressBarValue)
            {
                FillExpInfo();
            }
            _transitionRoutine = null;
        }

        [BindableMethod]
        public void FBLogin()
        {
            // The same handler serves both outcomes and refreshes the login flag from the wrapper
            // either way.
            _facebookLogin.FBLogin(FaceboolLoginResult, FaceboolLoginResult);
            _viewModel.IsLoggingInFB = true;
        }

        private void FaceboolLoginResult()
        {
            _viewModel.LoggedIn = FacebookWrapper.IsLoggedIn;
            _viewModel.IsLoggingInFB = false;
        }

        [BindableMethod]
        public void ShareOnFB()
        {
            // The localized description is a format string given the player's points and then the
            // opponent's points.
            _facebookLogin.Share(_localizationData.Get("share_win_pve_cap"), string.Format(_localizationData.Get("share_win_pve_desc"),_roundLogic.GetPlayerPoints(), _roundLogic.GetOpponentPoints()), _localizationData.Get("share_win_pve_img"));
        }
    }
}
