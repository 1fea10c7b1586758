/*
 * Runs a cycle of PvP tournaments and the rating within each one. UpdateTournament moves to the
 * next TournamentDef when the current one has run for its DurationHours, measured from a begin
 * time in ticks. It also resets the tournament rating to StartRating and marks the start step as
 * reached. Fight results come in through ProcessResults, which calls AddRating. AddRating changes
 * both the per-tournament rating and the lasting EloPlayer rating held by PvpTournament, then pays
 * any newly reached step through RevenueModule. A step's revenue can itself carry PRating and so
 * call AddRating again.
 */
using System;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// PvP tournaments: they follow each other in the order of the definitions, each lasting its
    /// DurationHours. Fights move the tournament rating; reaching a step's rating pays its prize once.
    /// </summary>
    public class PvpModule : SharedLogicModule
    {
        public const int StartRating = 1000;
        public const int WinRating = 25;
        public const int LooseRating = 15;

        public PvpModule(SharedLogicCore core) : base(core)
        {
            Handle<CommanPvpUpdateTournament>(x => UpdateTournament());
            // A null PvpState from the command is stored as a fresh empty state, so readers of
            // State.PvpState never see null after this command.
            Handle<CommandSetPvpState>(x => State.PvpState = x.PvpState ?? new PvpState());
            Handle<CommandSetLastVisitedTournamentId>(x => State.LastVisitedTournamentId = x.TournamentId);
            Handle<CommandSetFacebookOpponentId>(x => State.FacebookOpponentId = x.FacebookId);
        }

        public event Action OnChangeTournament = () => { };
        public event Action<string> OnPrizeReceived = x => { };

        public string CurrentTournamentId
        {
            get { return State.CurrentTournamentId; }
        }

        public string LastVisitedPvpTournamentId
        {
            get { return State.LastVisitedTournamentId; }
        }

        public int CurrentTournamentPRating
        {
            get { return State.CurrentTournamentPRating; }
        }

        /// <summary>The step of the current tournament that the rating is in (the first one below it).</summary>
        public TournamentStepDef CurrentTournamentStep
        {
            get
            {
                // The steps are sorted by MinRating, and the last one whose MinRating is at or
                // below the rating is picked. If the rating is below every step, the lowest step
                // is used. For example, with MinRatings 0, 1100 and 1200, a rating of 1150 picks
                // the 1100 step.
                var steps = Defs.TournamentSteps.Where(x => x.TournamentId == CurrentTournamentId).OrderBy(x => x.MinRating).ToList();
                return steps.LastOrDefault(x => x.MinRating <= CurrentTournamentPRating) ?? steps.FirstOrDefault();
            }
        }

        public PvpState GetState()
        {
            // Creates the state on first use and stores it, so later calls return the same object.
            return State.PvpState ?? (State.PvpState = new PvpState());
        }

        private TournamentDef CurrentDef
        {
            get { return Defs.Tournaments.FirstOrDefault(x => x.Id == CurrentTournamentId); }
        }

        public TimeSpan TimeToNextTournament(DateTime now)
        {
            var def = CurrentDef;
            if (def == null)
            {
                return TimeSpan.Zero;
            }
            // The begin timestamp is in DateTime ticks. The result is negative once the tournament
            // has run past its duration; for example, a 24-hour tournament begun 30 hours before
            // now gives minus 6 hours.
            return new DateTime(State.CurrentTournamentBeginTimestamp).AddHours(def.DurationHours) - now;
        }

        public bool IsTimeToUpdateTournament(DateTime now)
        {
            // True when no current tournament resolves, including a fresh profile, so the first
            // UpdateTournament starts one.
            return CurrentDef == null || TimeToNextTournament(now) <= TimeSpan.Zero;
        }

        public void AddRating(int amount)
        {
            // Both ratings are clamped at zero on their own, so a loss at a low rating can remove
            // less than LooseRating.
            State.CurrentTournamentPRating = Math.Max(0, State.CurrentTournamentPRating + amount);
            var rating = Context.PvpTournament.TournamentRating;
            rating.Rating = Math.Max(0, rating.Rating + amount);
            // Prizes are checked after every change, so a rise from any source, including revenue
            // PRating, can pay steps.
            PayReachedSteps();
        }

        /// <summary>A PvP fight: rating, the level's money and experience, statistics and quests.</summary>
        internal void ProcessResults(CommandPvpProcessResults command, CampaignLevelDef def)
        {
            var win = command.Result == EloRatingGameResult.GameResultWin;
            Context.PvpTournament.TournamentRating.PlayedGames++;
            Context.RevenueModule.Give(Context.CampaignModule.GetRevenue(command.Result, def.Id));
            // A missing perk gives a factor of 1. Only wins are scaled: with a factor of 1.5, a
            // win adds (int)(25 * 1.5) = 37, while a loss always subtracts LooseRating.
            var bonus = Context.PerkModule.GetPercCoeff(PerkType.PerkBoostRatingInPvp) ?? 1f;
            AddRating(win ? (int)(WinRating * bonus) : -LooseRating);
            Context.WinStatisticsModule.RegisterBattle(true, win, Context.StyleModule.CurrentStyleGroup);
            Context.PlayerStatisticsModule.RegisterFight(win, false);
            if (win)
            {
                Context.QuestModule.Register(QuestType.QuestPvpWin, 1);
                if (!string.IsNullOrEmpty(State.FacebookOpponentId))
                {
                    // The Facebook friend quest counts only when an opponent id was stored through
                    // CommandSetFacebookOpponentId.
                    Context.QuestModule.Register(QuestType.FacebookFriendBattle, 1);
                }
            }
        }

        private void PayReachedSteps()
        {
            // Steps are walked in Step order. A step is paid when it lies above
            // ReachedTournamentStep and its MinRating has been reached, so a big rating jump pays
            // every skipped step in one call.
            foreach (var step in Defs.TournamentSteps.Where(x => x.TournamentId == CurrentTournamentId).OrderBy(x => x.Step))
            {
                if (step.Step <= State.ReachedTournamentStep || step.MinRating > State.CurrentTournamentPRating)
                {
                    continue;
                }
                // The reached step is recorded before the revenue is granted. A prize that adds
                // PRating re-enters AddRating and PayReachedSteps, and that nested pass then skips
                // this step instead of paying it again.
                State.ReachedTournamentStep = step.Step;
                Context.RevenueModule.Give(step.RevenueId);
                OnPrizeReceived(step.Id);
            }
        }

        /// <summary>When the current tournament is over (or none has started), the next one begins.</summary>
        private void UpdateTournament()
        {
            var current = CurrentDef;
            // The tournament is still running while its end, begin plus DurationHours in ticks,
            // lies after the command's time.
            if (current != null && new DateTime(State.CurrentTournamentBeginTimestamp).AddHours(current.DurationHours).Ticks > Now)
            {
                return;
            }
            if (Defs.Tournaments.Count == 0)
            {
                Refuse("CommanPvpUpdateTournament", "no tournaments");
                return;
            }
            if (current != null)
            {
                // Finishing a tournament counts for the quest only when one was actually running,
                // not on the first start.
                Context.QuestModule.Register(QuestType.QuestPvpFinishTournament, 1);
            }
            // The next tournament wraps around the definition list. With three tournaments,
            // finishing index 2 gives (2 + 1) % 3 = 0.
            var index = current != null ? (Defs.Tournaments.IndexOf(current) + 1) % Defs.Tournaments.Count : 0;
            var next = Defs.Tournaments[index];
            State.CurrentTournamentId = next.Id;
            State.CurrentTournamentBeginTimestamp = Now;
            State.CurrentTournamentPRating = StartRating;
            // The step the start rating is in has no prize; the ones above it have.
            var startStep = CurrentTournamentStep;
            // If StartRating lies below every step's MinRating, CurrentTournamentStep falls back
            // to the lowest step. That step's MinRating is above StartRating, so 0 is stored and
            // the step stays payable.
            State.ReachedTournamentStep = startStep != null && startStep.MinRating <= StartRating ? startStep.Step : 0;
            OnChangeTournament();
        }
    }

    /// <summary>The player's lasting PvP rating across tournaments.</summary>
    public class PvpTournament : SharedLogicModule
    {
        public PvpTournament(SharedLogicCore core) : base(core)
        {
        }

        public EloPlayer TournamentRating
        {
            // The lasting rating is created at StartRating on first access and then kept across
            // tournaments, because UpdateTournament resets only the per-tournament rating.
            get { return State.TournamentRating ?? (State.TournamentRating = new EloPlayer { Rating = PvpModule.StartRating }); }
        }
    }
}
