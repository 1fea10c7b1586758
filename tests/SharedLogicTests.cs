/*
 * Exercises the shared game logic both directly and through the client framework. SharedLogicTests
 * builds a SharedLogicCore over the shipped definitions for each test. It feeds that core commands
 * through Run, which stamps serial numbers and times, and reads the results from the context's
 * modules, the raw state and the log of refused or unhandled commands. ClientSharedLogicTests lets
 * CommandProcessor stamp a command inside a UnityDI container. It also runs TaskInitPlayerState
 * over a local save and a server copy written into a temp folder, then checks which profile the
 * task registers and which file it overwrites.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fencing;
using PestelLib.ClientConfig;
using PestelLib.FencingSerialization;
using PestelLib.Localization;
using PestelLib.ServerClientUtils;
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogicBase;
using PestelLib.SharedLogicClient;
using PestelLib.UI;
using PestelLib.Utils;
using S;
using UiData;
using UnityDI;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

namespace Tests
{
    /// <summary>The shared logic over the shipped definitions: commands in, the modules' view of the profile out.</summary>
    public class SharedLogicTests
    {
        /// <summary>
        /// Every command stamped without an explicit time carries these ticks, so time-based
        /// results such as energy refill and daily rewards come out the same on every run.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 3, 1, 10, 0, 0);

        /// <summary>The shipped data file, read by the game's loader (without the engine's static scene).</summary>
        private static readonly Definitions ShippedDefs =
            DefinitionsComponent.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "definitions.json")));

        /// <summary>
        /// All instances share the one definitions object, which the static field parses once, so a
        /// change one test made to it would be seen by the others.
        /// </summary>
        private readonly Definitions _defs = ShippedDefs;
        private readonly SharedLogicCore _core;
        private readonly List<string> _log = new List<string>();
        private int _serial;

        public SharedLogicTests()
        {
            // xUnit builds a new class instance for every test, so each test starts from its own
            // default profile with user id -1.
            _core = new SharedLogicCore(DefaultState.CreateDefaultState(_defs, -1), _defs);
            // Every message the core logs lands here. Tests read it to tell refused and unhandled
            // commands apart from accepted ones.
            _core.OnLogMessage += _log.Add;
        }

        private SharedLogicContext Context => _core.Context;

        /// <summary>A command stamped as the command processor does: next serial number, time in ticks.</summary>
        private void Run(Command command, DateTime? time = null)
        {
            // Pre-increment gives the first command serial 1, the same number CommandProcessor
            // gives in the client test below. A command without a time gets Start, so commands in
            // one test share an instant unless told otherwise.
            command.SerialNumber = ++_serial;
            command.Timestamp = (time ?? Start).Ticks;
            ((ISharedLogic)_core).Process(command);
        }

        /// <summary>
        /// Reports a won fight on the given level, with one opponent point by default and the
        /// defend action marked as used.
        /// </summary>
        private void Win(string levelId, DateTime? time = null, int opponentPoints = 1)
        {
            Run(new Command { CommandPvpProcessResults = new CommandPvpProcessResults
            {
                Result = EloRatingGameResult.GameResultWin, CurrentLevel = levelId, OpponentPoints = opponentPoints, DefendActionUsed = true
            } }, time);
        }

        /// <summary>Asserts that the last command was refused, and nothing else was logged.</summary>
        private void AssertRefused(string command)
        {
            // The log must hold exactly one line, beginning with the command's member name and
            // "refused". Clearing it lets the next refusal be checked the same way, so a refusal
            // that goes unasserted makes the next check fail.
            Assert.Single(_log);
            Assert.StartsWith(command + " refused", _log[0]);
            _log.Clear();
        }

        /// <summary>
        /// Serializing the fresh default profile, reading it and serializing it again must give
        /// equal bytes. The loaded copy then shows the starting loadout from the shipped
        /// definitions: three opened actions, the foil, three customization parts, 10 energy, test1
        /// open, ladder1_group locked and three PvP contracts.
        /// </summary>
        [Fact]
        public void DefaultProfileFromShippedDefinitionsIsSavedAndLoadedBackEqual()
        {
            var state = DefaultState.CreateDefaultState(_defs, -1);
            var bytes = FencingSerializer.Serialize(state);
            var loaded = FencingSerializer.Deserialize<SportsmanState>(bytes);

            Assert.Equal(bytes, FencingSerializer.Serialize(loaded));
            Assert.Equal(-1, loaded.UserId);
            Assert.Equal("classic_1", loaded.CurrentActionsSetId);
            Assert.Equal(new[] { BattleActionType.Jab, BattleActionType.Feint, BattleActionType.Parry }, loaded.OpenedActions.Select(x => x.Type));
            Assert.Equal("foil", loaded.EquippedWeapon);
            Assert.Equal(3, loaded.Customization.Count);
            Assert.Equal(10, loaded.Energy.Amount);
            Assert.Equal(EventState.Opened, loaded.Levels.First(x => x.Id == "test1").EventState);
            Assert.Equal(EventState.Locked, loaded.Levels.First(x => x.Id == "ladder1_group").EventState);
            // The contract class is looked up in the definitions by each quest state's id, so
            // every id in the default profile must exist there.
            Assert.Equal(3, loaded.QuestState.Count(x => _defs.QuestsById[x.Id].QuestClass == QuestClass.PvpQuest));
        }

        /// <summary>
        /// One Command may set several members. Each handled member is applied, the unhandled one
        /// only logs a line, and the whole command is still counted once, so the serial number ends
        /// at 1.
        /// </summary>
        [Fact]
        public void EveryCommandMemberGoesToItsHandlerAndAnUnhandledOneIsReported()
        {
            Run(new Command { CommandSetMenuVisited = new CommandSetMenuVisited { MenuId = "Pvp" }, CommandSetGender = new CommandSetGender { Gender = PlayerChar.Woman }, CommandTournamentTryUpdate = new CommandTournamentTryUpdate() });

            Assert.True(Context.PlayerIdentity.IsMenuVisited("Pvp"));
            Assert.Equal(PlayerChar.Woman, Context.Queries.Gender);
            Assert.Equal(new[] { "Unhandled command CommandTournamentTryUpdate" }, _log);
            Assert.Equal(1, _core.State.CommandSerialNumber);
        }

        /// <summary>
        /// An open style is applied and fires OnStyleChanged. A locked one is refused without
        /// firing it, so the counter stays at 1 and classic_2 remains current, in the classic
        /// group.
        /// </summary>
        [Fact]
        public void StyleIsSetWhenOpenAndRefusedWhenLocked()
        {
            var changed = 0;
            Context.StyleModule.OnStyleChanged += () => changed++;

            Run(new Command { CommandSetStyle = new CommandSetStyle { StyleId = "classic_2" } });
            Run(new Command { CommandSetStyle = new CommandSetStyle { StyleId = "attack_1" } });

            Assert.Equal("classic_2", Context.StyleModule.CurrentStyle);
            Assert.Equal("classic", Context.StyleModule.CurrentStyleGroup);
            Assert.Equal(1, changed);
            AssertRefused("CommandSetStyle");
        }

        /// <summary>
        /// Doublet is refused, while ParryStepBack is accepted. The active set ends as Jab, Feint
        /// and ParryStepBack.
        /// </summary>
        [Fact]
        public void AnActionPickedForASlotIsItsOnlyActiveOneAfterARestart()
        {
            Run(new Command { CommandSetActionActive = new CommandSetActionActive { ActionType = BattleActionType.Doublet } });
            AssertRefused("CommandSetActionActive");
            Run(new Command { CommandSetActionActive = new CommandSetActionActive { ActionType = BattleActionType.ParryStepBack } });

            // Clone round-trips the state through serialization, so the active set checked next is
            // what a reload of the saved profile would give.
            var loaded = FencingSerializer.Clone(_core.State);
            Assert.Equal(new[] { BattleActionType.Jab, BattleActionType.Feint, BattleActionType.ParryStepBack },
                loaded.OpenedActions.Where(x => x.IsActivated).Select(x => x.Type));
        }

        /// <summary>
        /// Both changes are refused until the matching property is bought. After the two purchases,
        /// the red body and the sabre are applied, the sword is refused, and each change event
        /// fires exactly once.
        /// </summary>
        [Fact]
        public void CustomizationColourAndWeaponNeedTheirPropertyBought()
        {
            _core.State.Ingame = 1000;
            var changes = new List<string>();
            Context.CustomizationModule.OnCustomizationChanged += (part, id, color) => changes.Add(id + " " + color);
            var weaponChanged = 0;
            Context.WeaponModule.OnChangeActiveWeapon += () => weaponChanged++;
            var bodyRed = new CommandChangeCustomization { Part = CustomizationPart.CustomizationPartBody, Id = "man_body_classic", Color = "man_body_classic_red" };

            Run(new Command { CommandChangeCustomization = bodyRed });
            AssertRefused("CommandChangeCustomization");
            Run(new Command { CommandChangeWeapon = new CommandChangeWeapon { WeaponId = "sabre" } });
            AssertRefused("CommandChangeWeapon");

            Run(new Command { CommandBuyProperty = new CommandBuyProperty { PropertyId = "prop_man_color_red" } });
            Run(new Command { CommandChangeCustomization = bodyRed });
            Run(new Command { CommandBuyProperty = new CommandBuyProperty { PropertyId = "prop_sabre" } });
            Run(new Command { CommandChangeWeapon = new CommandChangeWeapon { WeaponId = "sabre" } });
            Run(new Command { CommandChangeWeapon = new CommandChangeWeapon { WeaponId = "sword" } });

            AssertRefused("CommandChangeWeapon");
            Assert.Equal("man_body_classic_red", Context.CustomizationModule.CustomizationColorByPart(CustomizationPart.CustomizationPartBody));
            // The fencer's colour is looked up by its id.
            Assert.Equal(new[] { "man_body_classic man_body_classic_red" }, changes);
            Assert.Equal("sabre", Context.WeaponModule.ActiveWeapon);
            Assert.Equal(1, weaponChanged);
            // The two purchases together cost 450 of the 1000 given, leaving 550.
            Assert.Equal(1000 - 50 - 400, Context.MoneyModule.Ingame);
        }

        /// <summary>
        /// Wearing the default head completes no set. Once the two locks are opened directly
        /// through LockerModule, the eagle legs are bought, and body, legs and head are worn, the
        /// eagle set completes. Wearing the head a second time pays no second reward.
        /// </summary>
        [Fact]
        public void WearingAWholeSetPaysItsRewardOnceButTheDefaultOutfitPaysNothing()
        {
            _core.State.Ingame = 300;
            var completed = new List<string>();
            Context.CustomizationModule.OnCollectionCompleted += completed.Add;
            Run(new Command { CommandChangeCustomization = new CommandChangeCustomization { Part = CustomizationPart.CustomizationPartHead, Id = "man_head_classic" } });
            Assert.Empty(completed);

            Context.LockerModule.Unlock("Lvl_lock_2");
            Context.LockerModule.Unlock("Lvl_lock_3");
            Run(new Command { CommandBuyProperty = new CommandBuyProperty { PropertyId = "prop_eagle_legs" } });
            var head = new CommandChangeCustomization { Part = CustomizationPart.CustomizationPartHead, Id = "man_head_eagle" };
            Run(new Command { CommandChangeCustomization = new CommandChangeCustomization { Part = CustomizationPart.CustomizationPartBody, Id = "man_body_eagle" } });
            Run(new Command { CommandChangeCustomization = new CommandChangeCustomization { Part = CustomizationPart.CustomizationPartLegs, Id = "man_legs_eagle" } });
            Run(new Command { CommandChangeCustomization = head });
            Run(new Command { CommandChangeCustomization = head });

            Assert.Equal(new[] { "rev_set_eagle" }, completed);
            // The money goes from 300 to 500: the set reward, net of the legs' price.
            Assert.Equal(500, Context.MoneyModule.Ingame);
            Assert.True(Context.CustomizationModule.HasAlreadyReceivedRevenue(2));
        }

        /// <summary>
        /// Energy starts at 10. Spending 3 leaves 7, and a further 8 is refused. Refill is measured
        /// from the stamped times: one unit is back by minute 15 with the next due 5 minutes later,
        /// and energy is full by one hour.
        /// </summary>
        [Fact]
        public void EnergyIsSpentAndComesBackOverTime()
        {
            var energy = Context.Energy;
            Run(new Command { CommandEnergySpend = new CommandEnergySpend { EnergyType = EnergyType.EnergyTypeStandard, Amount = 3 } });
            Run(new Command { CommandEnergySpend = new CommandEnergySpend { EnergyType = EnergyType.EnergyTypeStandard, Amount = 8 } });
            AssertRefused("CommandEnergySpend");

            Assert.Equal(7, energy.Amount(Start));
            Assert.Equal(8, energy.Amount(Start.AddMinutes(15)));
            Assert.Equal("05:00", energy.TimeToRefillText(Start.AddMinutes(15)));
            Assert.True(energy.IsFullEnergy(Start.AddHours(1)));

            // Spending 2 at minute 15 takes 8 down to 6, and the next unit arrives by minute 20,
            // giving 7.
            Run(new Command { CommandEnergySpend = new CommandEnergySpend { EnergyType = EnergyType.EnergyTypeStandard, Amount = 2 } }, Start.AddMinutes(15));
            Assert.Equal(6, energy.Amount(Start.AddMinutes(15)));
            Assert.Equal(7, energy.Amount(Start.AddMinutes(20)));
        }

        /// <summary>
        /// Buying full PvP energy with no real money is refused. With 7 real money the purchase
        /// succeeds: it costs 5, leaves 2, refills the PvP energy and raises OnBuyEnergy exactly
        /// once.
        /// </summary>
        [Fact]
        public void FullEnergyIsBoughtWithRealMoneyOnly()
        {
            var bought = new List<EnergyType>();
            Context.PVPEnergy.OnBuyEnergy += bought.Add;
            Run(new Command { CommandEnergySpend = new CommandEnergySpend { EnergyType = EnergyType.EnergyTypePVP, Amount = 5 } });
            Run(new Command { CommandEnergyBuyFull = new CommandEnergyBuyFull { EnergyType = EnergyType.EnergyTypePVP } });
            AssertRefused("CommandEnergyBuyFull");

            _core.State.Real = 7;
            Run(new Command { CommandEnergyBuyFull = new CommandEnergyBuyFull { EnergyType = EnergyType.EnergyTypePVP } });

            Assert.True(Context.PVPEnergy.IsFullEnergy(Start));
            Assert.Equal(2, Context.MoneyModule.Real);
            Assert.Equal(new[] { EnergyType.EnergyTypePVP }, bought);
        }

        /// <summary>
        /// The first claim at 10:00 gives the day-one reward, and a second claim the same day is
        /// refused. The next calendar midnight is already reward time, even though less than 24
        /// hours have passed.
        /// </summary>
        [Fact]
        public void DailyRewardIsOncePerDayAndStartsOverAfterAMissedDay()
        {
            var given = new List<string>();
            Context.DailyRewardsModule.OnDailyRewardGiven += r => given.Add(r.Id);

            Run(new Command { CommandClaimDailyReward = new CommandClaimDailyReward() });
            Run(new Command { CommandClaimDailyReward = new CommandClaimDailyReward() }, Start.AddHours(5));
            AssertRefused("CommandClaimDailyReward");
            Assert.True(Context.DailyRewardsModule.IsDailyRewardTime(Start.AddDays(1).Date.Ticks));
            Run(new Command { CommandClaimDailyReward = new CommandClaimDailyReward() }, Start.AddDays(1));
            // After two claims on consecutive days, the cycle points at day 3.
            Assert.Equal(3, Context.DailyRewardsModule.GetCurrentDay());
            // Day two after the last claim is skipped, so this claim restarts the cycle with the
            // day-one reward. The current day then ends at 2, and the money at 100 + 200 + 100 =
            // 400.
            Run(new Command { CommandClaimDailyReward = new CommandClaimDailyReward() }, Start.AddDays(3));

            Assert.Equal(new[] { "rev_daily_1", "rev_daily_2", "rev_daily_1" }, given);
            Assert.Equal(100 + 200 + 100, Context.MoneyModule.Ingame);
            Assert.Equal(2, Context.DailyRewardsModule.GetCurrentDay());
        }

        /// <summary>
        /// A win on a level that isn't open yet is refused. Winning test1 passes it, opens
        /// city1_sabre and city1_slidetap, pays 150 in-game money and 20 experience, and unlocks
        /// lock_styles. It also gives 40 classic style experience, posts the result and counts one
        /// PvE win and one won fight.
        /// </summary>
        [Fact]
        public void CampaignWinPassesTheLevelPaysAndOpensTheNextOnes()
        {
            var opened = new List<string>();
            Context.CampaignModule.OnUnlockCampaignEvent += opened.Add;
            EloRatingGameResult? posted = null;
            Context.CampaignModule.OnPostBattleMessage += r => posted = r;

            Win("city2_regular");
            AssertRefused("CommandPvpProcessResults");
            Win("test1");

            var levels = Context.CampaignModule.LevelStatesClone;
            Assert.Equal(EventState.Passed, levels.First(x => x.Id == "test1").EventState);
            Assert.Equal(new[] { "city1_sabre", "city1_slidetap" }, opened);
            Assert.True(Context.CampaignModule.IsNewEventUnlocked);
            Assert.Equal(50 + 100, Context.MoneyModule.Ingame);
            Assert.Equal(20, _core.State.Experience);
            Assert.False(Context.LockerModule.IsLocked("lock_styles"));
            Assert.Equal(40, Context.StyleModule.GetStyleGroupExp("classic"));
            Assert.Equal(EloRatingGameResult.GameResultWin, posted);
            Assert.Equal(1, Context.WinStatisticsModule.PVEWins);
            Assert.Equal(1, Context.PlayerStatisticsModule.WinFight);
        }

        /// <summary>
        /// Winning test1 and city1_sabre makes tier A's boss fight available. Winning ladder1_group
        /// then moves the current tier to B, whose country is ita, starts the tier-unlock sequence
        /// and opens Lvl_lock_2.
        /// </summary>
        [Fact]
        public void BeatingTheTierBossOpensTheNextTier()
        {
            Win("test1");
            Win("city1_sabre");
            Assert.True(Context.CampaignModule.IsBossFightAvailable);
            Assert.Equal(CampaignTier.CampaignTierA, Context.CampaignModule.GetCurrentTierDef().Tier);
            Win("ladder1_group");

            Assert.Equal(CampaignTier.CampaignTierB, Context.CampaignModule.GetCurrentTierDef().Tier);
            Assert.Equal("ita", Context.CampaignModule.GetCurrentCountry(Context.CampaignModule.GetCurrentTierDef()).Id);
            Assert.True(Context.Queries.IsUnlockTierSequenceActive());
            Assert.False(Context.LockerModule.IsLocked("Lvl_lock_2"));
        }

        /// <summary>
        /// A contract can't be completed before its goal is met. Three PvP wins take its counter to
        /// 3. Completing it then pays 50, removes it and adds a replacement stamped with the
        /// command's time, keeping three contracts.
        /// </summary>
        [Fact]
        public void PvpContractIsCompletedPaidAndReplacedWithACooledDownOne()
        {
            var win3 = _core.State.QuestState.First(x => x.Id == "quest_pvp_win3");
            Run(new Command { CommandCompleteQuest = new CommandCompleteQuest { QuestId = "quest_pvp_win3" } });
            AssertRefused("CommandCompleteQuest");
            // The PvP screen rebuilds its contracts as each progresses.
            var shown = new List<int>();
            // win3 is the object captured before the wins, so these reads only see progress
            // because the module updates that same object.
            Context.QuestModule.OnListChanged += () => shown.Add(win3.Completed);

            for (var i = 0; i < 3; i++)
            {
                Win("pvp_1", Start.AddHours(5));
            }
            Assert.Equal(3, win3.Completed);
            // Distinct tolerates the event firing more than once per win, but each count from 1 to
            // 3 must be seen, in order.
            Assert.Equal(new[] { 1, 2, 3 }, shown.Distinct());
            var ingame = Context.MoneyModule.Ingame;
            Run(new Command { CommandCompleteQuest = new CommandCompleteQuest { QuestId = "quest_pvp_win3" } }, Start.AddHours(5));

            var pvpQuests = Context.Queries.PvpQuestStates;
            Assert.Equal(3, pvpQuests.Count);
            Assert.DoesNotContain(pvpQuests, x => x.Id == "quest_pvp_win3");
            Assert.Equal(Start.AddHours(5).Ticks, pvpQuests.Last().Timestamp);
            Assert.Equal(ingame + 50, Context.MoneyModule.Ingame);
        }

        [Fact]
        public void AchievementRewardIsTakenOnce()
        {
            Win("test1");
            Run(new Command { CommandGetQuestRevenue = new CommandGetQuestRevenue { QuestId = "ach_first_win" } });
            Run(new Command { CommandGetQuestRevenue = new CommandGetQuestRevenue { QuestId = "ach_first_win" } });

            AssertRefused("CommandGetQuestRevenue");
            Assert.Equal(10, Context.MoneyModule.Real);
            Assert.Equal(0, Context.PlayerIdentity.GetUnusedRevenueCount());
        }

        /// <summary>
        /// The first update assigns bronze at step 1. Four wins and one loss bring the rating to
        /// 1100 − 15 = 1085 and the reached step to 2. The money is 4 × 30 + 5 + 300 = 425, five
        /// games are counted, and the current style becomes classic_2.
        /// </summary>
        [Fact]
        public void PvpWinsRaiseTheRatingAndReachingAStepPaysItsPrize()
        {
            var changed = 0;
            Context.PvpModule.OnChangeTournament += () => changed++;
            Run(new Command { CommanPvpUpdateTournament = new CommanPvpUpdateTournament() });
            Assert.Equal("tournament_bronze", Context.PvpModule.CurrentTournamentId);
            Assert.Equal(1, Context.PvpModule.CurrentTournamentStep.Step);

            for (var i = 0; i < 4; i++)
            {
                Win("pvp_1");
            }
            Run(new Command { CommandPvpProcessResults = new CommandPvpProcessResults { Result = EloRatingGameResult.GameResultLoose, CurrentLevel = "pvp_1" } });

            Assert.Equal(1100 - 15, Context.PvpModule.CurrentTournamentPRating);
            Assert.Equal(2, _core.State.ReachedTournamentStep);
            Assert.Equal(4 * 30 + 5 + 300, Context.MoneyModule.Ingame);
            Assert.Equal(4, Context.WinStatisticsModule.PVPWins);
            Assert.Equal(5, Context.PvpTournament.TournamentRating.PlayedGames);
            Assert.Equal("classic_2", Context.StyleModule.CurrentStyle);

            // At 71 hours the tournament is kept. At 73 hours it is update time and the tournament
            // moves to silver, so OnChangeTournament fires twice in all: once on assignment and
            // once on the switch.
            Run(new Command { CommanPvpUpdateTournament = new CommanPvpUpdateTournament() }, Start.AddHours(71));
            Assert.Equal("tournament_bronze", Context.PvpModule.CurrentTournamentId);
            Assert.True(Context.PvpModule.IsTimeToUpdateTournament(Start.AddHours(73)));
            Run(new Command { CommanPvpUpdateTournament = new CommanPvpUpdateTournament() }, Start.AddHours(73));
            Assert.Equal("tournament_silver", Context.PvpModule.CurrentTournamentId);
            Assert.Equal(2, changed);
        }

        /// <summary>
        /// Updating the missions offers only club1_easy. Starting it with two friends occupies
        /// them, stamps Start and gives a 0.8 win chance, compared to three decimals. Completing it
        /// at 59 minutes is refused, and at one hour it is accepted.
        /// </summary>
        [Fact]
        public void ClubMissionOccupiesFriendsAndPaysAfterItsDuration()
        {
            var friends = new List<SportsmanState> { new SportsmanState { FacebookId = "f1" }, new SportsmanState { FacebookId = "f2" } };
            var completed = new List<string>();
            Context.ClubModule.OnMissionCompleted += completed.Add;
            var paid = new List<string>();
            Context.ClubModule.OnMoneyReceived += (mission, revenue) => paid.Add(revenue);

            Run(new Command { CommandClubUpdateAvailableMissions = new CommandClubUpdateAvailableMissions() });
            Assert.Equal(new[] { "club1_easy" }, Context.ClubModule.GetMissionsClone().Select(x => x.Id));
            var start = new CommandClubStartMission { MissionId = "club1_easy" };
            start.Friends.AddRange(friends);
            Run(new Command { CommandClubStartMission = start });

            Assert.True(Context.ClubModule.IsFriendOccupied("f2"));
            Assert.Equal(0.8f, Context.ClubModule.GetWinProbability("club1_easy", friends), 3);
            Assert.Equal(Start.Ticks, Context.ClubModule.StartTimestamp("club1_easy"));
            Run(new Command { CommandClubCompleteMission = new CommandClubCompleteMission { MissionId = "club1_easy" } }, Start.AddMinutes(59));
            AssertRefused("CommandClubCompleteMission");
            Run(new Command { CommandClubCompleteMission = new CommandClubCompleteMission { MissionId = "club1_easy" } }, Start.AddHours(1));
            Assert.True(Context.ClubModule.HaveAnyCompletedMissions);
            // The outcome is read back rather than fixed, so the assertions below accept either:
            // 150 in-game money on a win, nothing on a loss. In both cases the friends are freed
            // and no mission remains.
            var won = Context.ClubModule.GetResult("club1_easy");
            Run(new Command { CommandClubGiveRevenue = new CommandClubGiveRevenue { MissionId = "club1_easy" } }, Start.AddHours(1));

            Assert.Equal(new[] { "club1_easy" }, completed);
            Assert.Equal(won ? new[] { "rev_club_ingame" } : new string[0], paid);
            Assert.Equal(won ? 150 : 0, Context.MoneyModule.Ingame);
            Assert.False(Context.ClubModule.IsFriendOccupied("f2"));
            Assert.Empty(Context.ClubModule.GetMissionsClone());
        }

        /// <summary>
        /// Passing test1, city1_slidetap and both trial stages also passes club_trials, whose event
        /// type is KarateArcher. The next mission update then yields two mission states.
        /// </summary>
        [Fact]
        public void PassingTheClubTrialsGivesAComputerFriendsEventAndOpensTheSecondClubSlot()
        {
            Win("test1");
            Win("city1_slidetap");
            Win("club_trials_stage1");
            Win("club_trials_stage2");
            Run(new Command { CommandClubUpdateAvailableMissions = new CommandClubUpdateAvailableMissions() });

            var trials = _core.State.Levels.Single(x => x.Id == "club_trials");
            Assert.Equal(EventState.Passed, trials.EventState);
            Assert.Equal(CampaignEventType.KarateArcher, _defs.LevelDefsById[trials.Id].EventType);
            Assert.Equal(2, _core.State.ClubMissionStates.Count);
        }

        /// <summary>
        /// Setting a flag that is already set fires OnTutorialFlagSet no second time. Registration
        /// with an unknown country is refused, while the earlier registration keeps its name and
        /// home country.
        /// </summary>
        [Fact]
        public void TutorialStepsLearnedActionsAndVisitedMenusAreRemembered()
        {
            var flags = new List<TutorialFlags>();
            Context.TutorialModule.OnTutorialFlagSet += flags.Add;

            Run(new Command { CommandTutorInfoPassed = new CommandTutorInfoPassed { Flag = TutorialFlags.FirstFight } });
            Run(new Command { CommandTutorInfoPassed = new CommandTutorInfoPassed { Flag = TutorialFlags.FirstFight } });
            Run(new Command { CommandActionLearned = new CommandActionLearned { Flag = TutorialActionFlags.FeintTutoral } });
            Run(new Command { CommandSetMenuVisited = new CommandSetMenuVisited { MenuId = "Club" } });
            Run(new Command { CommandRegistration = new CommandRegistration { Name = "Ann", Country = "ita", SetHomeCountry = true } });
            Run(new Command { CommandRegistration = new CommandRegistration { Country = "atlantis" } });

            AssertRefused("CommandRegistration");
            Assert.True(Context.TutorialModule.IsStepPassed(TutorialFlags.FirstFight));
            Assert.False(Context.TutorialModule.IsStepPassed(TutorialFlags.FirstSabre));
            Assert.Equal(new[] { TutorialFlags.FirstFight }, flags);
            Assert.True(Context.TutorialModule.IsActionLearned(BattleActionType.Feint));
            Assert.False(Context.TutorialModule.IsActionLearned(BattleActionType.Volt));
            Assert.True(Context.PlayerIdentity.IsMenuVisited("Club"));
            Assert.Equal("Ann", Context.PlayerIdentity.PlayerName);
            Assert.Equal("ita", Context.PlayerIdentity.HomeCountry);
        }

        /// <summary>
        /// Clone sends the command through serialization first, so the unset Country arrives as the
        /// server would read it. The rename must still be applied with nothing logged.
        /// </summary>
        [Fact]
        public void ARenameWithoutACountryIsAppliedAsTheServerGetsIt()
        {
            var rename = new Command { CommandRegistration = new CommandRegistration { Name = "Bob", Country = null } };
            Run(FencingSerializer.Clone(rename));

            Assert.Empty(_log);
            Assert.Equal("Bob", Context.PlayerIdentity.PlayerName);
        }

        /// <summary>
        /// Neither the riposte nor its mastered form counts as learned at first. The
        /// CounterCompleted lesson flag teaches both.
        /// </summary>
        [Fact]
        public void TheRiposteAndItsMasteredFormAreLearnedOnlyByItsLesson()
        {
            Assert.False(Context.TutorialModule.IsActionLearned(BattleActionType.CounterAttack));
            Assert.False(Context.TutorialModule.IsActionLearned(BattleActionType.CounterAttackMastered));
            Run(new Command { CommandActionLearned = new CommandActionLearned { Flag = TutorialActionFlags.CounterCompleted } });
            Assert.True(Context.TutorialModule.IsActionLearned(BattleActionType.CounterAttack));
            Assert.True(Context.TutorialModule.IsActionLearned(BattleActionType.CounterAttackMastered));
        }

        /// <summary>
        /// Filtering tier A on IsEvent yields these six ids, in definition order. The boss level
        /// ladder1_group is not among them.
        /// </summary>
        [Fact]
        public void ATiersEventsAreTheEventsSectionNotItsBossLevel()
        {
            Assert.Equal(new[] { "test1", "city1_sabre", "city1_slidetap", "club_trials", "club_trials_stage1", "club_trials_stage2" },
                _defs.LevelDefs.Where(x => x.Tier == CampaignTier.CampaignTierA && x.IsEvent).Select(x => x.Id));
        }

        /// <summary>
        /// Removing index 0 takes off the quest notification and leaves the banner at index 0.
        /// Index 1 is then past the end and is refused.
        /// </summary>
        [Fact]
        public void NotificationsAreQueuedAndTakenOffByIndex()
        {
            Run(new Command { CommandAddNewNotification = new NotificationContainer { CommandQuestNotification = new CommandQuestNotification { QuestId = "ach_first_win" } } });
            Run(new Command { CommandAddNewNotification = new NotificationContainer { CommandOpenNewBanner = new CommandOpenNewBanner { BannerId = "fie" } } });
            Run(new Command { CommandRemoveNotificationToIndex = new CommandRemoveNotificationToIndex { index = 0 } });
            Run(new Command { CommandRemoveNotificationToIndex = new CommandRemoveNotificationToIndex { index = 1 } });

            AssertRefused("CommandRemoveNotificationToIndex");
            Assert.Equal("fie", Assert.Single(Context.NotificationModule.GetNotifications()).CommandOpenNewBanner.BannerId);
        }

        /// <summary>
        /// An unknown pack is refused. Starting from 5 real money, buying the test pack and then
        /// the gold banner ends at 15, with exactly one spending report of 15. The banner is then
        /// set, and buying the sabre is refused afterwards.
        /// </summary>
        [Fact]
        public void BankPackAddsBoughtMoneyAndSpendingItIsReported()
        {
            var spent = new List<int>();
            Context.MoneyModule.OnSpentInapp += (type, amount) => spent.Add(amount);
            _core.State.Real = 5;

            Run(new Command { CommandBuyMoney = new CommandBuyMoney { PacketId = "no.such.pack" } });
            AssertRefused("CommandBuyMoney");
            Run(new Command { CommandBuyMoney = new CommandBuyMoney { PacketId = "ru.mail.ios.fencing.test_real_3" } });
            Run(new Command { CommandBuyProperty = new CommandBuyProperty { PropertyId = "prop_banner_gold" } });
            Run(new Command { CommandSetBanner = new CommandSetBanner { BannerId = "banner_gold" } });

            Assert.Equal(15, Context.MoneyModule.Real);
            Assert.Equal(new[] { 15 }, spent);
            Assert.Equal("banner_gold", Context.Queries.Banner);
            Assert.Equal(1f, Context.PerkModule.GetPercCoeff(PerkType.PerkDoubleFlawlessVictory));
            Run(new Command { CommandBuyProperty = new CommandBuyProperty { PropertyId = "prop_sabre" } });
            AssertRefused("CommandBuyProperty");
        }
    }

    /// <summary>
    /// The shared logic as the client reaches it through the framework: commands run by CommandProcessor, and
    /// TaskInitPlayerState's choice between the local save and the server's copy (the server stand-in keeps its
    /// copy in the same data folder).
    /// </summary>
    [Collection("Engine")]
    public class ClientSharedLogicTests : IDisposable
    {
        /// <summary>
        /// Unique for each test instance. The local save and the server copy both live here.
        /// </summary>
        private readonly string _data = Path.Combine(Path.GetTempPath(), "client-logic-" + Guid.NewGuid().ToString("N"));
        private readonly Definitions _defs = new GameObject("Definitions").AddComponent<DefinitionsComponent>().Defs;

        public void Dispose()
        {
            // Also called at the start of every RunTask, so each scenario within one test starts
            // from a reset engine and no folder.
            EngineHost.Reset();
            if (Directory.Exists(_data))
            {
                Directory.Delete(_data, true);
            }
        }

        private string ServerProfilePath => Path.Combine(_data, "server_profile.bin");

        /// <summary>A profile named after its side, with that many commands run and levels passed.</summary>
        private SportsmanState MakeState(string name, int commands, int passed)
        {
            // Both sides start from the same default. Passing the first levels in list order gives
            // them different progress, and commands only sets the recorded serial count; nothing
            // is run.
            var state = DefaultState.CreateDefaultState(_defs, -1);
            state.Name = name;
            state.CommandSerialNumber = commands;
            foreach (var level in state.Levels.Take(passed))
            {
                level.EventState = EventState.Passed;
            }
            return state;
        }

        /// <summary>Starts the task over a local save and the server's copy; returns the Gui it shows on.</summary>
        private Gui RunTask(SportsmanState local, SportsmanState remote)
        {
            Dispose();
            EngineHost.PersistentDataPath = _data;
            // Stores the task's current SaveVersion in the cached preferences before the local
            // save is written next to the server copy.
            PlayerPrefsCached.SetInt("SaveVersion", TaskInitPlayerState.SaveVersion);
            File.WriteAllBytes(TaskInitPlayerState.SavePath, FencingSerializer.Serialize(local));
            File.WriteAllBytes(ServerProfilePath, FencingSerializer.Serialize(remote));
            // The dialog's prefab holds the context root that the screen binds its texts to.
            Resources.Load<GameObject>("MessageBoxScreen").AddComponent<UIRootContext>();

            // A fresh global container for each run, so nothing registered in an earlier scenario
            // remains. Chosen later resolves the SharedLogicCore that the task registers here.
            var container = ContainerHolder.Container = new Container();
            container.RegisterInstance(new Config("configAndroidRelease"));
            var requestQueue = new RequestQueue();
            container.RegisterInstance(requestQueue);
            container.BuildUp(requestQueue);
            container.RegisterInstance(new LocalizationData());
            container.RegisterUnitySingleton<NetworkState>();
            container.RegisterUnitySingleton<DefinitionsComponent>();
            container.RegisterUnitySingleton<UpdateProvider>();
            container.RegisterUnitySingleton<UnityEventsProvider>();
            container.RegisterUnitySingleton<Gui>();
            new TaskInitPlayerState().Run();
            // The server answers on a later frame, and a state sent back in that answer is kept on the next.
            EngineHost.Step();
            EngineHost.Step();
            return container.Resolve<Gui>();
        }

        /// <summary>The name of the profile that SharedLogicCore was registered over.</summary>
        private static string Chosen()
        {
            // Resolved from whichever container the last RunTask installed. It is null until the
            // task has picked a profile.
            return ContainerHolder.Container.Resolve<SharedLogicCore>().State.Name;
        }

        private static string NameIn(string path)
        {
            return FencingSerializer.Deserialize<SportsmanState>(File.ReadAllBytes(path)).Name;
        }

        /// <summary>
        /// CommandProcessor gives the first command serial 1 and a time from SharedTime. The
        /// daily-reward stamp therefore lies between the clock readings taken before and after, the
        /// claim pays 100, and the cycle moves to day 2.
        /// </summary>
        [Fact]
        public void ACommandRunByTheCommandProcessorIsStampedAndReadBackThroughItsModule()
        {
            var core = new SharedLogicCore(DefaultState.CreateDefaultState(_defs, -1), _defs);
            var container = ContainerHolder.Container = new Container();
            container.RegisterInstance<ISharedLogic>(core);
            container.RegisterUnitySingleton<SharedTime>();
            container.RegisterUnitySingleton<CommandProcessor>();
            var before = container.Resolve<SharedTime>().Now.Ticks;

            container.Resolve<CommandProcessor>().ExecuteCommand(new CommandClaimDailyReward());

            Assert.Equal(1, core.State.CommandSerialNumber);
            Assert.InRange(core.State.DailyRewardTimestamp, before, container.Resolve<SharedTime>().Now.Ticks);
            Assert.False(core.Context.DailyRewardsModule.IsDailyRewardTime(before));
            Assert.Equal(2, core.Context.DailyRewardsModule.GetCurrentDay());
            Assert.Equal(100, core.Context.MoneyModule.Ingame);
        }

        /// <summary>
        /// Each RunTask starts over from an empty folder. Chosen tells which profile was
        /// registered, and NameIn shows whether a file was overwritten with the other side's copy.
        /// </summary>
        [Fact]
        public void EqualCommandsTakeTheServerCopyOtherwiseMoreCommandsWinUnlessTheServerIsAheadWithOtherProgress()
        {
            // The same commands run on both sides: the server's copy, nothing written back.
            RunTask(MakeState("local", 5, 2), MakeState("remote", 5, 1));
            Assert.Equal("remote", Chosen());
            Assert.Equal("local", NameIn(TaskInitPlayerState.SavePath));

            // Same progress, the server ran more commands: its copy replaces the local save.
            RunTask(MakeState("local", 4, 1), MakeState("remote", 7, 1));
            Assert.Equal("remote", Chosen());
            Assert.Equal("remote", NameIn(TaskInitPlayerState.SavePath));

            // The device ran more commands: its copy is taken and replaces the server's, whatever the progress.
            RunTask(MakeState("local", 9, 0), MakeState("remote", 7, 2));
            Assert.Equal("local", Chosen());
            Assert.Equal("local", NameIn(ServerProfilePath));
        }

        /// <summary>
        /// The server is ahead in commands, but the device holds more passed levels. No core is
        /// registered until the player answers. The dialog text is the localized description
        /// formatted with 1 and 2, the two sides' passed-level counts.
        /// </summary>
        [Fact]
        public void WhenTheServerIsAheadInCommandsWithOtherProgressThePlayerChooses()
        {
            var gui = RunTask(MakeState("local", 3, 2), MakeState("remote", 7, 1));
            Assert.Null(ContainerHolder.Container.Resolve<SharedLogicCore>());

            var box = Assert.IsType<MessageBoxScreen>(gui.TopDialog);
            var context = (MessageBoxContext)box.GetComponent<UIRootContext>().Context;
            Assert.Equal(string.Format(new LocalizationData().Get("init_progress_replace_description"), 1, 2), context.Description);
            // Pressing B keeps the device's profile and writes it over the server copy. The dialog
            // is gone after the next frame.
            box.OnPressB();
            EngineHost.Step();

            Assert.Equal("local", Chosen());
            Assert.Equal("local", NameIn(ServerProfilePath));
            Assert.Null(gui.TopDialog);
        }
    }
}
