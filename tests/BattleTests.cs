using System;
using System.Linq;
using System.Reflection;
using Fencing;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using S;
using UiData;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Battles as the arena plays them: GameBBMediator's flow on the engine stand-in's frame loop. The test is the host:
    /// the container is the one start-up builds, and the scene's objects and the prefabs the code loads (which the
    /// stand-in has only as blank templates) are built here with the parts the code looks up.
    /// </summary>
    [Collection("Engine")]
    public class BattleTests : IDisposable
    {
        // Nothing moves a fencer on the stand-in (steps, lunges and jumps are the animator's root motion, which it
        // doesn't play), so they fence from their start lines, set at the distance the code fights at: movement keeps
        // them at least 1.55 m apart, the bot attacks from beyond 1.6 m and an attacker closer than 1.7 m jumps back.
        private const float StartDistance = 1.65f;

        private readonly Container _container;
        private readonly SharedLogicCore _core;
        private readonly GameBBMediator _mediator;
        private readonly Player _player;
        private readonly AISportsman _opponent;

        public BattleTests()
        {
            EngineHost.Reset();
            UnityEngine.Random.InitState(1);
            new TaskInitDependencyInjection().Run();
            _container = ContainerHolder.Container;
            var defs = _container.Resolve<Definitions>();
            _core = new SharedLogicCore(DefaultState.CreateDefaultState(defs, -1), defs);
            _container.RegisterInstance(_core);
            _container.RegisterInstance<ISharedLogic>(_core);

            // The scene's objects. Start-up itself is not run (its Initializer stays disabled); the test ends it below.
            Make<UnityEngine.EventSystems.EventSystem>("EventSystem");
            var initializer = Make<Initializer>("Initializer");
            initializer.enabled = false;
            Make<IntroCamera>("IntroCamera");
            var selector = Make<FightingCameraSelector>("FightingCameraSelector");
            Set(selector, "_outroCamera", new GameObject("OutroCamera").AddComponent<OutroCamera>());
            Set(selector, "_cameras", new Camera[0]);
            var startPositions = Make<ArenaStartPosController>("ArenaStartPosController");
            StartLine(startPositions, ArenaStartPosSportsman.Player, -StartDistance / 2, 90);
            StartLine(startPositions, ArenaStartPosSportsman.Opponent, StartDistance / 2, 270);
            // The mediator as the scene holds it, beside its flow's holder (the container's singleton would be bare).
            var mediatorObject = new GameObject("GameBBMediator");
            mediatorObject.AddComponent<GameBBMediatorFSMHolder>();
            _mediator = mediatorObject.AddComponent<GameBBMediator>();
            _container.RegisterInstance(_mediator);
            // The menu's city is not part of a battle: only its root and camera are switched while one runs.
            var city = new GameObject("CityGrid");
            city.SetActive(false);
            var cityGrid = city.AddComponent<CityGrid>();
            Set(cityGrid, "_citiesRoot", new GameObject("Cities").transform);
            Set(cityGrid, "_camera", new GameObject("CityCamera").transform);
            _container.RegisterInstance(cityGrid);

            MakeFencerPrefabs(defs);
            MakeScreenPrefabs();
            new TaskMakePlayers().Run();
            _player = _container.Resolve<Player>("Player");
            _opponent = _container.Resolve<AISportsman>("Opponent");

            // A registered player past the first fight, as start-up leaves him; then start-up's end.
            var commands = _container.Resolve<CommandProcessor>();
            commands.ExecuteCommand(new CommandTutorInfoPassed { Flag = TutorialFlags.FirstFight });
            commands.ExecuteCommand(new CommandRegistration { Name = "Tester", Country = "fie" });
            EngineHost.Step();
            initializer.OnInitComplete();
            Frames(2);
        }

        public void Dispose()
        {
            EngineHost.Reset();
        }

        private GameBBMediatorFSM.FsmState State
        {
            get { return _mediator.GetComponent<GameBBMediatorFSMHolder>().Fsm.state; }
        }

        [Fact]
        public void StandardRoundAgainstTheBotEndsWithTheWinnerAndTheResultHandedToTheSharedLogic()
        {
            StartBattle("test1");
            var round = _mediator.RoundLogic;
            Assert.IsType<StandardRound>(round);
            var touched = new System.Collections.Generic.List<Collider>();
            _player.SportsmanAttack.OnDealDamage += (action, hitBox) => touched.Add(hitBox);
            _opponent.SportsmanAttack.OnDealDamage += (action, hitBox) => touched.Add(hitBox);

            // The player presses a button a second: parry, attack, parry, ...
            var input = Input();
            for (var i = 0; i < 6000 && State != GameBBMediatorFSM.FsmState.BattleResult; i++)
            {
                if (i % 30 == 0)
                {
                    input.SelectAction(i % 60 == 0 ? 2 : 0);
                }
                EngineHost.Step();
            }

            Assert.Equal(GameBBMediatorFSM.FsmState.BattleResult, State);
            Assert.False(round.IsEndedByTimeout);
            // Every touch was a blade on a hit box, and ended its round with a point.
            Assert.Equal(_player.Points + _opponent.Points, touched.Count);
            Assert.All(touched, hitBox => Assert.Contains(hitBox, _player.BodyConstructor.HitBoxes.Concat(_opponent.BodyConstructor.HitBoxes)));
            Assert.Equal(touched.Count, round.RoundIdx);
            Assert.Equal(round.MaxPoints, Math.Max(_player.Points, _opponent.Points));
            // Both fenced: the bot touched too, and the player's parries held some of its attacks.
            Assert.True(_opponent.Points > 0);
            Assert.True(_player.Blocks > 0);
            var result = round.GetResultCode();
            Assert.Equal(_player.Points > _opponent.Points ? EloRatingGameResult.GameResultWin : EloRatingGameResult.GameResultLoose, result);

            var win = result == EloRatingGameResult.GameResultWin;
            Assert.Equal(result, _core.State.QuestLogicData.LastGameResult);
            Assert.Equal(1, _core.Context.PlayerStatisticsModule.TotalFight);
            Assert.Equal(win ? 1 : 0, _core.Context.PlayerStatisticsModule.WinFight);
            Assert.Equal(win, _core.Context.CampaignModule.LevelStatesClone.First(x => x.Id == "test1").EventState == EventState.Passed);
        }

        [Fact]
        public void ParryHoldsStraightAttacksNotFeintsDoubletsOrBeatsAndAnEvadingFencerIsNotTouched()
        {
            StartBattle("test1");
            _opponent.BrainMode = AIMode.Off;
            var rules = _mediator.RoundLogic.MovesInteractionRules;
            var me = _player.SportsmanAttack;
            var him = _opponent.SportsmanAttack;

            Assert.Equal(HitResult.HIT, rules.ProcessHit(BattleActionType.Jab, him, me));
            Parry();
            Assert.Equal(HitResult.HIT, rules.ProcessHit(BattleActionType.Feint, him, me));
            Assert.Equal(HitResult.HIT, rules.ProcessHit(BattleActionType.Doublet, him, me));
            Assert.True(me.IsInBlock);
            Assert.Equal(HitResult.HIT, rules.ProcessHit(BattleActionType.Beat, him, me));
            Assert.False(me.IsInBlock);

            Frames(30);
            Parry();
            Assert.Equal(HitResult.BLOCKED, rules.ProcessHit(BattleActionType.Jab, him, me));
            Assert.Equal(1, _player.Blocks);
            // A parry that holds is answered at once.
            Assert.Equal(BattleActionType.CounterAttack, me.CurrentAction.Type);

            // Dodging (the focus minigame makes the fencer invulnerable) nothing touches, parry or not.
            me.IsInvulnerable = true;
            Assert.Equal(HitResult.FAKE_MISS, rules.ProcessHit(BattleActionType.Feint, him, me));
        }

        [Fact]
        public void TheClockEndsTheRoundAndWithItTheBattle()
        {
            StartBattle("test1");
            _opponent.BrainMode = AIMode.Off;
            var round = _mediator.RoundLogic;

            for (var i = 0; i < 1000 && round.RemainTime > 1f; i++)
            {
                EngineHost.Step(0.5f);
            }
            Assert.Equal(GameBBMediatorFSM.FsmState.Fight, State);
            Frames(40);
            Assert.Equal(GameBBMediatorFSM.FsmState.RoundEnd, State);
            Assert.True(round.IsEndedByTimeout);
            Until(GameBBMediatorFSM.FsmState.BattleResult, 200);
            Assert.Equal(1, round.RoundIdx);
            Assert.Equal(0, _player.Points + _opponent.Points);
            Assert.Equal(EloRatingGameResult.GameResultDraw, round.GetResultCode());
        }

        [Fact]
        public void EachTouchEndsItsRoundAndMaxPointsTheBattle()
        {
            StartBattle("test1");
            _opponent.BrainMode = AIMode.Off;
            var round = _mediator.RoundLogic;
            Assert.Equal(1, round.MaxHits);
            var heard = 0;
            _player.GetComponent<CompositeInput>().ActionSelected += x => heard++;

            for (var point = 1; point <= round.MaxPoints; point++)
            {
                Input().SelectAction(0);
                Until(GameBBMediatorFSM.FsmState.RoundEnd, 60);
                Assert.Equal(point, _player.Points);
                Assert.Equal(0, _opponent.Points);
                if (point < round.MaxPoints)
                {
                    Until(GameBBMediatorFSM.FsmState.Fight, 300);
                    EngineHost.Step();
                    Assert.Equal(0, _player.Hits);
                }
            }
            Until(GameBBMediatorFSM.FsmState.BattleResult, 300);
            // Each press is heard once.
            Assert.Equal(round.MaxPoints, heard);
            Assert.Equal(round.MaxPoints, round.RoundIdx);
            Assert.Equal(EloRatingGameResult.GameResultWin, round.GetResultCode());
        }

        [Fact]
        public void TheWinningTouchIsReplayedUnderTheReplayScreenWhichSkipsIt()
        {
            // Start-up (TaskInitScene) makes the replay's camera controller.
            _container.Resolve<ReplayCameraController>();
            StartBattle("test1");
            _opponent.BrainMode = AIMode.Off;
            var replay = _container.Resolve<PestelLib.Replay.ReplayManager>();
            for (var i = 0; i < 3000 && !replay.IsPlaying; i++)
            {
                if (i % 30 == 0)
                {
                    Input().SelectAction(0);
                }
                EngineHost.Step();
            }
            Frames(1);
            var screen = _container.Resolve<Gui>().Get<ReplayScreen>();
            Assert.True(screen.gameObject.activeSelf);

            screen.Skip();
            Frames(1);

            Assert.False(replay.IsPlaying);
            Assert.False(screen.gameObject.activeSelf);
        }

        [Fact]
        public void TutorialActionIsLearnedOnlyWhenTheBattleIsFinished()
        {
            _mediator.StartMoveTutorial("tutorial_volt");
            Until(GameBBMediatorFSM.FsmState.Fight, 600);
            Assert.IsType<TutorialRoundVolt>(_mediator.RoundLogic);
            // The lesson's style (attack_1) puts the volte the lesson counts on the special button.
            Assert.Equal(BattleActionType.Volt, _player.GetSlotAction(BattleActionSlot.SlotFeint).Type);
            var tutorial = _core.Context.TutorialModule;
            var learnedAtResult = false;
            _mediator.OnBattleResult += () => learnedAtResult = tutorial.IsActionLearned(TutorialActionFlags.VoltTutoral);
            var rounds = 0;
            _mediator.EndOfRound += () => rounds++;
            // A lesson can't be left from its pause.
            var pause = Pause();
            Assert.False(pause.IsExitAllowed);
            ((GamePauseScreen)pause.Model).Resume();

            // The bot attacks, the game freezes, the player answers with the volte; twice.
            for (var i = 0; i < 3000 && State != GameBBMediatorFSM.FsmState.Menu; i++)
            {
                Assert.True(State >= GameBBMediatorFSM.FsmState.BattleResult || !tutorial.IsActionLearned(TutorialActionFlags.VoltTutoral));
                if (i % 5 == 0 && State == GameBBMediatorFSM.FsmState.Fight)
                {
                    Input().SelectAction(1);
                }
                EngineHost.Step();
            }

            Assert.Equal(GameBBMediatorFSM.FsmState.Menu, State);
            Assert.Equal(2, rounds);
            Assert.True(learnedAtResult);

            // The next bout's pause offers the exit again.
            StartBattle("test1");
            Assert.True(Pause().IsExitAllowed);
        }

        [Fact]
        public void TheSabreAttackButtonShowsTheAttackWithTheRightOfWayAndTheParryWithout()
        {
            StartBattle("city1_sabre");
            var round = (SabreRound)_mediator.RoundLogic;
            var context = (BattleInputContext)Input().GetComponent<UIRootContext>().Context;
            Assert.Same(_player, round.Attacker);
            Assert.Equal(BattleActionType.Attack, context.AttackAction.Type);

            // The player attacks each second until the right of way passes to the bot.
            for (var i = 0; i < 6000 && round.Attacker == _player; i++)
            {
                if (i % 60 == 0)
                {
                    Input().SelectAction(0);
                }
                EngineHost.Step();
            }

            Assert.Same(_opponent, round.Attacker);
            Assert.Equal(BattleActionType.PassiveThrust, context.AttackAction.Type);
            Assert.Equal("action_passivethrust", context.AttackAction.Name);
        }

        [Fact]
        public void ASideStepInASabreFightLeavesTheSideStepsCooldownToTheNextFight()
        {
            StartBattle("city1_sabre");
            var sideStep = _player.AllActions.First(x => x.Type == BattleActionType.SideStep);

            _player.SportsmanAttack.SideStep();
            Frames(1);

            Assert.Equal(3f, sideStep.Def.Cooldown);
            Assert.False(_player.SportsmanAttack.IsSideStep());
        }

        [Fact]
        public void AFightAfterASabreFightReachesItsFightWithItsButtonsAndItsHudUp()
        {
            StartBattle("city1_sabre");
            // The player leaves the bout from the pause screen.
            _container.Resolve<GamePause>().TogglePause();
            var gui = _container.Resolve<Gui>();
            gui.Show<GamePauseScreen>(GuiScreenType.InGame).Exit();
            Until(GameBBMediatorFSM.FsmState.Menu, 600);

            StartBattle("test1");

            Assert.True(gui.Get<BattleInputContainerScreen>().gameObject.activeSelf);
            Assert.True(gui.Get<HUDScreen>().gameObject.activeSelf);
        }

        [Fact]
        public void TheFirstPauseOfABoutOffersToGiveUp()
        {
            StartBattle("test1");

            Assert.True(Pause().IsExitAllowed);
        }

        [Fact]
        public void TheStylesHintShowsOnTheFirstVisitOnlyAndTheInfoButtonStillShowsIt()
        {
            Screen<StylesGroupsScreen>();
            var gui = _container.Resolve<Gui>();
            var hints = 0;
            gui.OnScreenEvent += (screen, evt) => hints += screen.name == "CoachHintScreen" && evt == ScreenEvent.Create ? 1 : 0;

            gui.Show<StylesGroupsScreen>();
            gui.Hide<StylesGroupsScreen>();
            gui.Show<StylesGroupsScreen>();
            Assert.Equal(1, hints);

            // The info button, as PlayerStatsScreen.ShowInfo calls it.
            _container.Resolve<TutorialInfoDispatcher>().DetectScreenAndShowInfo();
            Assert.Equal(2, hints);
        }

        [Fact]
        public void AStyleGroupOpenedWhileTheStylesScreenIsKeptIsSelectableOnItsNextShowing()
        {
            Screen<StylesGroupsScreen>();
            var gui = _container.Resolve<Gui>();
            var context = (StylesGroupsContext)gui.Show<StylesGroupsScreen>().GetComponent<UIRootContext>().Context;
            gui.Hide<StylesGroupsScreen>();
            var attack = context.StyleGroups.Items.Single(x => x.Id == "attack").Styles.GetItem(0);
            Assert.False(attack.Interactable);

            // The attacker quest's reward opens the group.
            var commands = _container.Resolve<CommandProcessor>();
            commands.ExecuteCommand(new CommandIncreaseQuestCompletedNumber { QuestId = "quest_style_attack", Increment = 5 });
            commands.ExecuteCommand(new CommandGetQuestRevenue { QuestId = "quest_style_attack" });
            gui.Show<StylesGroupsScreen>();

            Assert.True(attack.Interactable);
            // Its quest shows the count the profile holds.
            Assert.Equal(5, context.StyleGroups.Items.Single(x => x.Id == "attack").Quest.Amount);
        }

        [Fact]
        public void BothRewardsCountAFractionalPerHitCoinPerkOnAllTheHits()
        {
            Banner(PerkType.PerkMoneyForEveryHit, 0.5f);

            // test1 pays 50 for a win, and the perk half a coin for each of the player's five hits.
            var campaign = Win<RewardPVEScreen, RewardPVEContext>("test1");
            Assert.Equal(5, _player.TotalBattleHits);
            Assert.Equal(50 + 2, campaign.RewardIngameBase);

            var pvp = Win<RewardPVPScreen, RewardPVPContext>("pvp_1");
            Assert.Equal(2, pvp.BonusMoney);
        }

        [Fact]
        public void BothRewardsStyleBarsStandAtTheGroupsExperienceFromEachStylesMinimumWithTheStyleBoostToo()
        {
            Banner(PerkType.PerkStyleBoost, 1.5f);
            var group = new Func<int>(() => _core.Context.StyleModule.GetStyleGroupExp(_core.Context.StyleModule.CurrentStyleGroup));

            // The boost scales the shown gain; the bars hold what the group has, each from its style's minimum.
            var campaign = Win<RewardPVEScreen, RewardPVEContext>("test1");
            Assert.Equal(40, group());
            Assert.Equal(60, campaign.StyleExp);
            Assert.Contains(campaign.Styles.Items, x => x.MinExp > 0);
            Assert.All(campaign.Styles.Items.Where(x => x.StyleId != null), x => Assert.Equal(group() - x.MinExp, x.CurrentDeltaExp));

            // The PvP screen adds the gain back once its experience is shown.
            var pvp = Win<RewardPVPScreen, RewardPVPContext>("pvp_1");
            _container.Resolve<Gui>().Get<RewardPVPScreen>().OnExpInfoAppearedByAnim();
            Frames(120);
            Assert.Equal(80, group());
            Assert.All(pvp.Styles.Items.Where(x => x.StyleId != null), x => Assert.Equal(group() - x.MinExp, x.CurrentDeltaExp));
        }

        /// <summary>The player flies a banner of the given perk.</summary>
        private void Banner(PerkType perk, float coefficient)
        {
            _core.Defs.Banners.Add(new BannerDef { Id = "banner_test", PerkType = perk, PerkCoeff = coefficient });
            _container.Resolve<CommandProcessor>().ExecuteCommand(new CommandSetBanner { BannerId = "banner_test" });
        }

        /// <summary>
        /// Wins the level a straight attack a round, and reads its reward screen once its credits are shown; a campaign
        /// reward still up from an earlier bout is left first.
        /// </summary>
        private TContext Win<TScreen, TContext>(string levelId) where TScreen : Component where TContext : class
        {
            var gui = _container.Resolve<Gui>();
            var earlier = gui.Get<RewardPVEScreen>();
            if (earlier != null && earlier.gameObject.activeSelf)
            {
                earlier.Continue();
                Until(GameBBMediatorFSM.FsmState.Menu, 600);
            }
            StartBattle(levelId);
            _opponent.BrainMode = AIMode.Off;
            for (var point = 1; point <= _mediator.RoundLogic.MaxPoints; point++)
            {
                Input().SelectAction(0);
                Until(GameBBMediatorFSM.FsmState.RoundEnd, 60);
                Until(point < _mediator.RoundLogic.MaxPoints ? GameBBMediatorFSM.FsmState.Fight : GameBBMediatorFSM.FsmState.BattleResult, 300);
                EngineHost.Step();
            }
            Frames(120);
            return (TContext)gui.Get<TScreen>().GetComponent<UIRootContext>().Context;
        }

        private BattleInputBaseScreen Input()
        {
            return _container.Resolve<Gui>().Get<BattleInputContainerScreen>().InputScreen;
        }

        private void Parry()
        {
            Input().SelectAction(2);
            Frames(3);
            Assert.True(_player.SportsmanAttack.IsInBlock);
        }

        /// <summary>Pauses the fight as the game pauses it on coming back to it, and reads the pause screen's context.</summary>
        private GamePauseContext Pause()
        {
            _container.Resolve<GamePause>().TogglePause();
            var pause = _container.Resolve<Gui>().Show<GamePauseScreen>(GuiScreenType.InGame);
            return (GamePauseContext)pause.GetComponent<UIRootContext>().Context;
        }

        /// <summary>Starts the level's fight as the campaign screen does, and plays until the first round is fought.</summary>
        private void StartBattle(string levelId)
        {
            _mediator.CurrentLevelId = levelId;
            _mediator.CurrentGameMode = GameMode.Campaign;
            _mediator.SetBattleMode(_mediator.CurrentLevel.Def.EventType);
            _opponent.SetGender(_player.GetGender());
            _opponent.SetBehaviourById(_mediator.CurrentLevel.Def.AiBehaviourPreset);
            _opponent.GetComponent<SportsmanCustomizationAI>().UpdateView();
            _opponent.UpdateOpenedActions();
            _player.GetComponent<SportsmanCustomization>().UpdateView();
            _mediator.StartBattle();
            Until(GameBBMediatorFSM.FsmState.Fight, 600);
            // The fight's input screen joins the player's input on the fight's first frame.
            EngineHost.Step();
        }

        private void Until(GameBBMediatorFSM.FsmState state, int frames)
        {
            for (var i = 0; i < frames && State != state; i++)
            {
                EngineHost.Step();
            }
            Assert.Equal(state, State);
        }

        private static void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                EngineHost.Step();
            }
        }

        // ---- the host's scene and prefabs ----

        private static T Make<T>(string tag) where T : Component
        {
            return new GameObject(tag) { tag = tag }.AddComponent<T>();
        }

        private static void StartLine(ArenaStartPosController controller, ArenaStartPosSportsman side, float x, float yaw)
        {
            var line = new GameObject(side.ToString());
            line.transform.SetParent(controller.transform);
            line.transform.position = new Vector3(x, 0f, 0f);
            line.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
            Set(line.AddComponent<ArenaStartPos>(), "_sportsman", side);
        }

        private static Transform Child(Transform parent, string name, Vector3 position, Vector3 size)
        {
            var child = new GameObject(name).transform;
            child.SetParent(parent, false);
            child.localPosition = position;
            child.localScale = size;
            return child;
        }

        /// <summary>
        /// The fencer ("AISportsman", which TaskMakePlayers makes both sides from), its body model and the weapons:
        /// hit boxes on chest and head, the hand's weapon bones at arm's length in front of the chest, and on each
        /// weapon's grip bone its blade, pointing ahead.
        /// </summary>
        internal static void MakeFencerPrefabs(Definitions defs)
        {
            var fencer = Resources.Load<GameObject>("AISportsman");
            var constructor = fencer.AddComponent<SportsmanConstructor>();
            Set(constructor, "_characterPrefabsMap", new System.Collections.Generic.List<SportsmanConstructor.PlayerCharToModel>
            {
                new SportsmanConstructor.PlayerCharToModel { PrefabName = "Fencer", CharType = PlayerChar.Man },
                new SportsmanConstructor.PlayerCharToModel { PrefabName = "Fencer", CharType = PlayerChar.Woman }
            });
            fencer.AddComponent<CompositeInput>();
            var attack = fencer.AddComponent<PlayerAttack>();
            fencer.AddComponent<PlayerBackJump>();
            fencer.AddComponent<Damager>();
            var fsm = fencer.AddComponent<CharacterFSMHolder>();
            Set(attack, "_characterAnimFsm", fsm);
            fencer.AddComponent<CharacterFsmVariablesBind>().Fsm = fsm;
            fencer.AddComponent<PlayerInputInitializer>();

            // Loaded as SportsmanConstructor loads it (the stand-in keeps one template per path and type asked for).
            var body = (GameObject)Resources.Load("Characters/Fencer");
            body.AddComponent<Animator>();
            body.AddComponent<AnimEventDispatcher>();
            body.AddComponent<PestelLib.MecanimExtensions.AnimEventProcessor>();
            body.AddComponent<AnimEventSoundDispatcher>();
            body.AddComponent<AnimatorAligner>();
            body.AddComponent<WeaponChanger>();
            foreach (var name in new[] { "Cylinder001", "WEAPON_SPARKS_LOC", "WireLoc", "SM_Chest_M", "HelmetFlares" })
            {
                Child(body.transform, name, Vector3.zero, Vector3.one);
            }
            Child(body.transform, "MaleChestCollision", new Vector3(0f, 1.3f, 0f), new Vector3(0.45f, 0.6f, 0.4f)).gameObject.AddComponent<MeshCollider>();
            Child(body.transform, "HeadCollision", new Vector3(0f, 1.75f, 0f), new Vector3(0.25f, 0.3f, 0.25f)).gameObject.AddComponent<MeshCollider>();
            var skin = Child(body.transform, "sportsman_model", Vector3.zero, Vector3.one).gameObject.AddComponent<SkinnedMeshRenderer>();
            skin.materials = new[] { "Helmet", "Jacket", "Legs" }.Select(part => new Material { name = part }).ToArray();
            var hand = Child(body.transform, "SM_gun", new Vector3(0f, 1.3f, 0.6f), Vector3.one);
            for (var i = 1; i < 8; i++)
            {
                Child(hand, "SM_gun" + i, Vector3.zero, Vector3.one);
            }

            foreach (var weapon in defs.WeaponDefs)
            {
                var model = Resources.Load<GameObject>("WeaponsIngame/" + weapon.Id);
                var grip = Child(model.transform, "SM_gun", Vector3.zero, Vector3.one);
                grip.gameObject.AddComponent<Saber>();
                for (var i = 1; i < 8; i++)
                {
                    Child(grip, "SM_gun" + i, Vector3.zero, Vector3.one);
                }
            }
        }

        /// <summary>The battle's screens, each with a UI root and an animation of a second, and the parts their code uses.</summary>
        private static void MakeScreenPrefabs()
        {
            Screen<LoadingScreen>();
            Screen<StartRoundScreen>();
            Screen<MessageBoxScreen>("CoachHintScreen");
            Screen<GamePauseScreen>();
            var battleScreen = Screen<StartBattleScreen>();
            Set(battleScreen, "_standardAnim", new AnimationClip { name = "standard" });
            Set(battleScreen, "_tutorialAnim", new AnimationClip { name = "tutorial" });
            Set(Screen<IntroScreen>(), "_touchHint", new GameObject("TouchHint"));

            var hud = Screen<HUDScreen>();
            hud.gameObject.AddComponent<HUDContext>();
            var timer = new GameObject("Timer").AddComponent<Animation>();
            timer.gameObject.AddComponent<Text>();
            Set(hud, "_timerBlinkAnimation", timer);
            Set(hud, "_objectivesImage", new GameObject("Objectives").AddComponent<Image>());
            Set(hud, "_objectivesText", new GameObject("ObjectivesText").AddComponent<Text>());

            var inputs = Screen<BattleInputContainerScreen>();
            Set(inputs, "_standardInput", InputLayout<BattleInputStandardScreen>(inputs));
            Set(inputs, "_sabreInput", InputLayout<BattleInputSabreScreen>(inputs));
            var tutorialInput = InputLayout<BattleInputTutorialScreen>(inputs);
            Set(tutorialInput, "_moveForwardButton", Button("Forward"));
            Set(tutorialInput, "_moveBackwardButton", Button("Backward"));
            var pauseButton = Button("Pause");
            pauseButton.gameObject.AddComponent<CustomButton>();
            Set(tutorialInput, "_pauseButton", pauseButton);
            Set(inputs, "_tutorialScreen", tutorialInput);
            Set(inputs, "_pauseButtonsGroup", new CanvasGroup[0]);
            Set(inputs, "_pauseCustomButtons", new CustomButton[0]);
            Set(inputs, "_canvasGroup", inputs.gameObject.AddComponent<CanvasGroup>());

            var pvpReward = Screen<RewardPVPScreen>();
            Set(pvpReward, "_animatedImages", new Image[0]);
            Set(pvpReward, "_staticImages", new Image[0]);
            Set(pvpReward, "_bonusAnimation", new GameObject("Bonus").AddComponent<Animation>());
            var reward = Screen<RewardPVEScreen>();
            var credits = new AnimationClip { name = "credits", length = 1f };
            reward.GetComponent<Animation>().AddClip(credits, credits.name);
            Set(reward, "_creditsAnim", credits);
            Set(reward, "_animatedImages", new Image[0]);
            Set(reward, "_staticImages", new Image[0]);
            Set(reward, "_flawlessRewardAnimation", new GameObject("Flawless").AddComponent<Animation>());
        }

        private static T Screen<T>(string prefab = null) where T : Component
        {
            var screen = Resources.Load<GameObject>(prefab ?? typeof(T).Name);
            screen.AddComponent<Animation>().clip = new AnimationClip { name = screen.name, length = 1f };
            screen.AddComponent<UIRootContext>();
            return screen.AddComponent<T>();
        }

        /// <summary>A layout of the input screen: its action buttons (attack, special, parry).</summary>
        private static T InputLayout<T>(Component container) where T : BattleInputBaseScreen
        {
            var layout = new GameObject(typeof(T).Name);
            layout.SetActive(false);
            layout.transform.SetParent(container.transform, false);
            layout.AddComponent<UIRootContext>();
            var screen = layout.AddComponent<T>();
            Set(screen, "_actions", new[] { "Attack", "Special", "Parry" }.Select(name => Button(name).gameObject).ToList());
            return screen;
        }

        private static Button Button(string name)
        {
            var button = new GameObject(name).AddComponent<Button>();
            button.targetGraphic = button.gameObject.AddComponent<Image>();
            return button;
        }

        internal static void Set(object target, string field, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
