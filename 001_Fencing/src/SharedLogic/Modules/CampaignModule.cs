/*
 * Keeps the player's campaign progress in State.Levels and answers queries about tiers, countries,
 * fight revenue and message events. ProcessResults sends PvP and tower levels to their own
 * modules. For other levels it checks the level is open, pays revenue, records statistics and on a
 * win calls Won. Won marks the level passed, pays its prize once, opens the levels it unlocks
 * through Open and, on a cup's last stage, recurses into the cup. Quest counters, style experience
 * and OnPostBattleMessage then run for every fight that gets that far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// The campaign: levels open when the level named in their UnlockedBy is first won; the level
    /// that blocks a tier is the boss fight that opens it. A cup (a level with stages) is passed by
    /// winning its last stage. Fight results arrive as CommandPvpProcessResults; PvP and tower levels are left to
    /// their modules.
    /// </summary>
    public class CampaignModule : SharedLogicModule
    {
        public CampaignModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandPvpProcessResults>(ProcessResults);
            Handle<CommandSetEventTypePlayed>(SetEventTypePlayed);
            Handle<CommandResetCampaignStep>(ResetCampaignStep);
            // Clears the mark that RefreshCampaignEvents sets on reopened levels, on every level.
            Handle<CommandClearOldLevelId>(x => State.Levels.ForEach(l => l.OldId = ""));
            // Turns off the flag that Open sets whenever a level newly opens.
            Handle<CommandNewLevelAnimationPassed>(x => State.NewLevelUnlocked = false);
            Handle<CommandSetTierUnlockSequence>(x => State.IsUnlockTierSequenceActive = x.IsSequenceActive);
            // Ids are stored without duplicates; HasUnreceivedMessageEvents reads this list to
            // skip events that are not repeatable.
            Handle<CommandMessageEventReceived>(x =>
            {
                if (!State.ReceivedMessageEvents.Contains(x.MessageEventId))
                {
                    State.ReceivedMessageEvents.Add(x.MessageEventId);
                }
            });
            Handle<CommandRefreshCampaignEvents>(RefreshCampaignEvents);
            Handle<CommandUnlockAll>(UnlockAll);
        }

        /// <summary>
        /// Raised by Open with the id of each level that goes from Locked to Opened.
        /// </summary>
        public event Action<string> OnUnlockCampaignEvent = x => { };
        /// <summary>A locker opened by a campaign prize.</summary>
        public event Action<string> OnLockerUnlocked = x => { };
        /// <summary>Raised after a campaign fight's result is applied.</summary>
        public Action<EloRatingGameResult> OnPostBattleMessage = x => { };

        /// <summary>
        /// Each item is a new object built by Clone, so changing the list or its items leaves
        /// State.Levels as it was.
        /// </summary>
        public List<CampaignLevelState> LevelStatesClone
        {
            get { return State.Levels.Select(Clone).ToList(); }
        }

        public bool IsNewEventUnlocked
        {
            get { return State.NewLevelUnlocked; }
        }

        /// <summary>A boss fight (the level that blocks a tier) is open and not yet won.</summary>
        public bool IsBossFightAvailable
        {
            // A blocker counts only when it has a state that is Opened; a blocker that is Passed,
            // Locked or has no state does not.
            get { return Defs.LevelTiers.Any(t => LevelState(t.BlockerId) != null && LevelState(t.BlockerId).EventState == EventState.Opened); }
        }

        /// <summary>The highest shown tier whose blocker has been beaten (or that has none).</summary>
        public CampaignTierDef GetCurrentTierDef()
        {
            // Tiers are ordered by Tier and the last open one is taken. If none qualifies, the
            // first tier in the defs is used, and the result is null only when there are no tiers.
            return Defs.LevelTiers.Where(x => !x.Hidden && IsTierOpen(x)).OrderBy(x => x.Tier).LastOrDefault() ?? Defs.LevelTiers.FirstOrDefault();
        }

        public CampaignTierDef GetTierDefByTier(CampaignTier tier)
        {
            return Defs.LevelTiers.FirstOrDefault(x => x.Tier == tier);
        }

        /// <summary>A tier without a country of its own is fought in the player's home country.</summary>
        public CountryDef GetCurrentCountry(CampaignTierDef tierDef)
        {
            // A null tier def or an empty CountryId falls back to the home country; an id that is
            // not in the defs falls back to the first country.
            var countryId = tierDef != null && !string.IsNullOrEmpty(tierDef.CountryId) ? tierDef.CountryId : Context.PlayerIdentity.HomeCountry;
            return Defs.Countries.FirstOrDefault(x => x.Id == countryId) ?? Defs.Countries.FirstOrDefault();
        }

        public CountryDef GetCurrentCountry(CampaignTier tier)
        {
            return GetCurrentCountry(GetTierDefByTier(tier));
        }

        /// <summary>The home country's tier is shown in its alternate look.</summary>
        public bool HasAlternateView(CampaignTierDef tierDef)
        {
            return GetCurrentCountry(tierDef).Id == Context.PlayerIdentity.HomeCountry;
        }

        /// <summary>Money and experience a fight on the level gives for the result.</summary>
        public RevenueDef GetRevenue(EloRatingGameResult result, string levelId)
        {
            CampaignLevelDef def;
            // An unknown or null level gives an empty RevenueDef rather than null, so callers can
            // add to it.
            if (levelId == null || !Defs.LevelDefsById.TryGetValue(levelId, out def))
            {
                return new RevenueDef();
            }
            // Any result other than GameResultWin uses the loss values.
            return result == EloRatingGameResult.GameResultWin
                ? new RevenueDef { Ingame = def.WinIngame, Exp = def.WinExp }
                : new RevenueDef { Ingame = def.LooseIngame, Exp = def.LooseExp };
        }

        /// <summary>A win that the opponent did not score on pays half the win money again (twice with the perk).</summary>
        public int GetFlawlessVictoryRevenueBonus(CampaignLevelDef levelDef, EloRatingGameResult result, int opponentPoints, int opponentHits)
        {
            if (levelDef == null || result != EloRatingGameResult.GameResultWin || opponentPoints > 0)
            {
                return 0;
            }
            // Integer division: a WinIngame of 75 gives 37, or 74 with the perk.
            var bonus = levelDef.WinIngame / 2;
            // The perk counts as held whenever GetPercCoeff returns a value, whatever that value
            // is.
            return Context.PerkModule.GetPercCoeff(PerkType.PerkDoubleFlawlessVictory) != null ? bonus * 2 : bonus;
        }

        /// <summary>Message events of the level for the trigger that the player has not had yet.</summary>
        public bool HasUnreceivedMessageEvents(string levelId, MessageEventTriggerType trigger, out List<MessageEventDef> events)
        {
            // Repeatable events are returned even when already received; the out list is set even
            // when it is empty.
            events = Defs.MessageEvents.Where(x => x.CampaignTriggerId == levelId && x.TriggerType == trigger
                && (x.IsRepeatable || !State.ReceivedMessageEvents.Contains(x.Id))).ToList();
            return events.Count > 0;
        }

        private CampaignLevelState LevelState(string levelId)
        {
            return State.Levels.FirstOrDefault(x => x.Id == levelId);
        }

        /// <summary>
        /// A tier with no blocker is always open; a blocker that has no state yet keeps its tier
        /// closed.
        /// </summary>
        private bool IsTierOpen(CampaignTierDef tier)
        {
            if (string.IsNullOrEmpty(tier.BlockerId))
            {
                return true;
            }
            var blocker = LevelState(tier.BlockerId);
            return blocker != null && blocker.EventState == EventState.Passed;
        }

        private void ProcessResults(CommandPvpProcessResults command)
        {
            CampaignLevelDef def;
            // The refusal comes before any change, so an unknown level alters no state and raises
            // no event.
            if (command.CurrentLevel == null || !Defs.LevelDefsById.TryGetValue(command.CurrentLevel, out def))
            {
                Refuse("CommandPvpProcessResults", "unknown level " + command.CurrentLevel);
                return;
            }
            var win = command.Result == EloRatingGameResult.GameResultWin;
            if (def.CampaignSection == CampaignSection.CampaignSectionPVP)
            {
                // PvP levels skip the level-state check and the revenue below; the shared quest,
                // style and event steps after the branch still run for them.
                Context.PvpModule.ProcessResults(command, def);
            }
            else if (def.CampaignSection == CampaignSection.CampaignSectionMkTower)
            {
                // When the tower module returns false, everything after this point is skipped,
                // including quests and OnPostBattleMessage.
                if (!Context.MkTowerModule.ProcessResults(command, def))
                {
                    return;
                }
            }
            else
            {
                var state = LevelState(def.Id);
                // A level without a state has never been opened, so it is refused like a locked
                // one.
                if (state == null || state.EventState == EventState.Locked)
                {
                    Refuse("CommandPvpProcessResults", "level " + def.Id + " is not open");
                    return;
                }
                var revenue = GetRevenue(command.Result, def.Id);
                // The flawless bonus is added to the same revenue object, so both amounts are paid
                // in one Give.
                revenue.Ingame += GetFlawlessVictoryRevenueBonus(def, command.Result, command.OpponentPoints, command.OpponentHits);
                Context.RevenueModule.Give(revenue);
                Context.WinStatisticsModule.RegisterBattle(false, win, Context.StyleModule.CurrentStyleGroup);
                // The second argument marks a boss fight, meaning a level that blocks some tier.
                Context.PlayerStatisticsModule.RegisterFight(win, Defs.LevelTiers.Any(t => t.BlockerId == def.Id));
                Context.PlayerSkillModule.RegisterPveResult(win);
                if (win)
                {
                    // A repeated win still pays the normal fight revenue above; Won itself makes
                    // sure the one-time prize is paid only on the first win.
                    Won(state, def);
                    Context.QuestModule.Register(QuestType.QuestFinishEvent, 1);
                }
            }
            // QuestLogicData may be null in the state, so it is created before the last result is
            // stored.
            State.QuestLogicData = State.QuestLogicData ?? new QuestLogicData();
            State.QuestLogicData.LastGameResult = command.Result;
            // Style experience comes from the tier def of the level's tier; a tier with no def
            // gives none.
            var tier = GetTierDefByTier(def.Tier);
            if (tier != null)
            {
                Context.StyleModule.AddGroupExp(Context.StyleModule.CurrentStyleGroup, win ? tier.WinStyleExp : tier.LooseStyleExp);
            }
            if (win)
            {
                Context.QuestModule.Register(QuestType.WinCounter, 1);
                Context.QuestModule.Register(QuestType.WinWithStyleGroupType, 1);
                if (command.OpponentPoints == 0)
                {
                    Context.QuestModule.Register(QuestType.WinFlawless, 1);
                }
                if (!command.DefendActionUsed)
                {
                    Context.QuestModule.Register(QuestType.WinWithoutDefend, 1);
                }
            }
            OnPostBattleMessage(command.Result);
        }

        private void Won(CampaignLevelState state, CampaignLevelDef def)
        {
            // The counter grows on every win, including repeat wins of a passed level.
            state.PassedCounter++;
            // Everything below happens only on the level's first win.
            if (state.EventState == EventState.Passed)
            {
                return;
            }
            state.EventState = EventState.Passed;
            if (!string.IsNullOrEmpty(def.RevenueId))
            {
                var prize = Context.RevenueModule.GetDef(def.RevenueId);
                // The lock is read before Give, so OnLockerUnlocked fires only when the locker was
                // locked before the prize was paid.
                var lockerWasLocked = prize != null && Context.LockerModule.IsLocked(prize.LockerId);
                Context.RevenueModule.Give(def.RevenueId);
                if (lockerWasLocked)
                {
                    OnLockerUnlocked(prize.LockerId);
                }
            }
            var tierBeaten = Defs.LevelTiers.FirstOrDefault(t => t.BlockerId == def.Id);
            if (tierBeaten != null)
            {
                // Beating a tier's blocker starts the tier unlock sequence;
                // CommandSetTierUnlockSequence sets the flag afterwards.
                State.IsUnlockTierSequenceActive = true;
            }
            // Every level whose UnlockedBy names this level is opened, so one win can open several
            // levels.
            foreach (var next in Defs.LevelDefs.Where(x => x.UnlockedBy == def.Id))
            {
                Open(next.Id);
            }
            // The last stage of a cup passes the cup itself.
            if (def.Stage > 0 && !Defs.LevelDefs.Any(x => x.Tier == def.Tier && x.LadderStep == def.LadderStep && x.Stage > def.Stage))
            {
                // The cup is the level in the same tier and ladder step with Stage 0. For example,
                // winning stage 3 when no stage 4 exists passes the cup. Won then pays the cup's
                // prize and opens what the cup unlocks; if the cup was already passed, only its
                // counter changes.
                var cup = Defs.LevelDefs.FirstOrDefault(x => x.Tier == def.Tier && x.LadderStep == def.LadderStep && x.Stage == 0);
                var cupState = cup != null ? LevelState(cup.Id) : null;
                // A cup that has no state is not passed.
                if (cupState != null)
                {
                    Won(cupState, cup);
                }
            }
        }

        private void Open(string levelId)
        {
            // A level missing from State.Levels is first added as Locked, so it is then opened
            // like any other locked level.
            var state = LevelState(levelId);
            if (state == null)
            {
                state = new CampaignLevelState { Id = levelId, EventState = EventState.Locked };
                State.Levels.Add(state);
            }
            // Opened or Passed levels are left alone, so a second open raises no second event and
            // a passed level is never set back to Opened.
            if (state.EventState != EventState.Locked)
            {
                return;
            }
            state.EventState = EventState.Opened;
            State.NewLevelUnlocked = true;
            OnUnlockCampaignEvent(levelId);
        }

        private void SetEventTypePlayed(CommandSetEventTypePlayed command)
        {
            var eventType = command.EventType;
            CampaignLevelDef def;
            // A known level's own event type takes the place of the one in the command.
            if (!string.IsNullOrEmpty(command.CurrentLevel) && Defs.LevelDefsById.TryGetValue(command.CurrentLevel, out def))
            {
                eventType = def.EventType;
            }
            // Each event type is recorded only once.
            if (!State.EventTypes.Contains(eventType))
            {
                State.EventTypes.Add(eventType);
            }
        }

        /// <summary>A cup starts over: its first stage opens and the later ones lock again.</summary>
        private void ResetCampaignStep(CommandResetCampaignStep command)
        {
            // Stage 0 is the cup itself and is left unchanged; only the cup's stages are reset.
            var stages = Defs.LevelDefs.Where(x => x.Tier == command.Tier && x.LadderStep == command.Step && x.Stage > 0).ToList();
            if (stages.Count == 0)
            {
                Refuse("CommandResetCampaignStep", "no cup at " + command.Tier + " step " + command.Step);
                return;
            }
            // The lowest stage number opens. For stages 1, 2 and 3, stage 1 becomes Opened and
            // stages 2 and 3 become Locked, even if they had been passed.
            var first = stages.Min(x => x.Stage);
            foreach (var stage in stages)
            {
                var state = LevelState(stage.Id);
                if (state == null)
                {
                    state = new CampaignLevelState { Id = stage.Id };
                    State.Levels.Add(state);
                }
                state.EventState = stage.Stage == first ? EventState.Opened : EventState.Locked;
                state.CurrenLevel = 0;
            }
        }

        /// <summary>With the refresh perk, the current tier's won events can be fought again.</summary>
        private void RefreshCampaignEvents(CommandRefreshCampaignEvents command)
        {
            if (Context.PerkModule.GetPercCoeff(PerkType.PerkRefreshEvents) == null)
            {
                Refuse("CommandRefreshCampaignEvents", "no refresh perk");
                return;
            }
            var tier = GetCurrentTierDef();
            // Only passed event-section levels of the current tier are reopened; tier blockers
            // stay passed. OldId marks the reopened level until CommandClearOldLevelId clears it.
            foreach (var state in State.Levels.Where(x => x.EventState == EventState.Passed))
            {
                CampaignLevelDef def;
                if (Defs.LevelDefsById.TryGetValue(state.Id, out def) && tier != null && def.Tier == tier.Tier
                    && def.CampaignSection == CampaignSection.CampaignSectionEvents && Defs.LevelTiers.All(t => t.BlockerId != def.Id))
                {
                    state.EventState = EventState.Opened;
                    state.OldId = state.Id;
                }
            }
        }

        /// <summary>Debug: money and experience, a fight result, and with unlockAll every locker and level.</summary>
        private void UnlockAll(CommandUnlockAll command)
        {
            Context.MoneyModule.Add(command.ingameAmount, command.realAmount, 0);
            Context.PlayerStatisticsModule.AddExperience(command.expAmount);
            if (command.CommandPvpProcessResults != null)
            {
                // The embedded fight result goes through the full ProcessResults path, so it can
                // be refused like any other.
                ProcessResults(command.CommandPvpProcessResults);
            }
            if (!command.unlockAll)
            {
                return;
            }
            foreach (var locker in Defs.LockerDefs)
            {
                Context.LockerModule.Unlock(locker.Id);
            }
            // Only event-section levels are opened here; Open adds any missing states and leaves
            // opened or passed levels as they are.
            foreach (var level in Defs.LevelDefs.Where(x => x.CampaignSection == CampaignSection.CampaignSectionEvents))
            {
                Open(level.Id);
            }
        }

        private static CampaignLevelState Clone(CampaignLevelState x)
        {
            return new CampaignLevelState
            {
                Id = x.Id, OldId = x.OldId, OldPrizeExp = x.OldPrizeExp, EventState = x.EventState,
                CurrenLevel = x.CurrenLevel, PassedCounter = x.PassedCounter
            };
        }
    }
}
