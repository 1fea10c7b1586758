/*
 * Runs the tower challenge over the campaign levels tagged with the tower section, in definition
 * order. Start spends one tower energy and resets the run; ProcessResults, called with a battle
 * result, accepts only the current level, ends the run on any non-win and on a win advances,
 * scores and pays. Run state lives in a profile entry created on first access, which also keeps
 * leaderboard points and once-only level rewards across runs.
 */
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// The tower challenge: its events are the tower section's levels in order. A challenge costs
    /// one tower energy; each win climbs one event and earns leaderboard points, a loss ends it.
    /// </summary>
    public class MkTowerModule : SharedLogicModule
    {
        /// <summary>
        /// Points grow with the win count: the third win of a run adds 300.
        /// </summary>
        public const int PointsPerLevel = 100;

        public MkTowerModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandMkTowerStarted>(x => Start());
            Handle<CommandMkBattleStarted>(x =>
            {
                if (!IsStarted)
                {
                    Refuse("CommandMkBattleStarted", "no challenge running");
                    return;
                }
                Data.BattleStarted = true;
            });
            // Entering the leaderboard screen drops every pending tower notification.
            Handle<CommandEnteredLeaderboardScreen>(x => State.ActiveNotifications.RemoveAll(n => n.CommandMkTowerNotification != null));
        }

        private MkTowerState Data
        {
            get { return State.MkTowerState ?? (State.MkTowerState = new MkTowerState()); }
        }

        public List<string> TowerEvents
        {
            // Rebuilt on each read, in the order of LevelDefs.
            get { return Defs.LevelDefs.Where(x => x.CampaignSection == CampaignSection.CampaignSectionMkTower).Select(x => x.Id).ToList(); }
        }

        public bool IsStarted
        {
            get { return Data.ChallengeStarted; }
        }

        public int TotalWins
        {
            get { return Data.TotalWins; }
        }

        public long LeaderbardPoints
        {
            get { return Data.LeaderbardPoints; }
        }

        public int LastWinLeaderboardPointsBonus
        {
            get { return Data.LastWinLeaderboardPointsBonus; }
        }

        public int CurrentEventIndex
        {
            // Clamped to the last event: with 5 events, after 5 wins the index stays at 4, the top
            // level.
            get { return TowerEvents.Count == 0 ? 0 : System.Math.Min(TotalWins, TowerEvents.Count - 1); }
        }

        public string CurrentLevelId
        {
            get { return TowerEvents.Count == 0 ? null : TowerEvents[CurrentEventIndex]; }
        }

        /// <summary>One-based floor of the tower the player fights on.</summary>
        public int TowerLevel
        {
            get { return CurrentEventIndex + 1; }
        }

        public CampaignTier TowerTier
        {
            get
            {
                CampaignLevelDef def;
                // Falls back to tier A when there are no tower levels or the current id has no
                // definition.
                return CurrentLevelId != null && Defs.LevelDefsById.TryGetValue(CurrentLevelId, out def) ? def.Tier : CampaignTier.MKTierA;
            }
        }

        private void Start()
        {
            if (IsStarted)
            {
                Refuse("CommandMkTowerStarted", "a challenge is running");
                return;
            }
            // Spend refuses on its own when energy is short, so this only stops.
            if (!Context.MkEnergy.Spend(1))
            {
                return;
            }
            var data = Data;
            data.ChallengeStarted = true;
            data.BattleStarted = false;
            data.TowerCompleted = false;
            // Wins restart at zero each run, while LeaderbardPoints and CollectedRevenues carry
            // over.
            data.TotalWins = 0;
            data.LastWinLeaderboardPointsBonus = 0;
        }

        internal bool ProcessResults(CommandPvpProcessResults command, CampaignLevelDef def)
        {
            var data = Data;
            // Only the level matching the current win count is accepted, so a stale or repeated
            // result is refused.
            if (!data.ChallengeStarted || def.Id != CurrentLevelId)
            {
                Refuse("CommandPvpProcessResults", "tower level " + def.Id + " is not the current one");
                return false;
            }
            data.BattleStarted = false;
            if (command.Result != EloRatingGameResult.GameResultWin)
            {
                data.ChallengeStarted = false;
                data.LastWinLeaderboardPointsBonus = 0;
                // Returns true: the result was handled even though the run ended.
                return true;
            }
            data.TotalWins++;
            // Example: the second win adds 200, so a run of two wins scores 100 + 200 = 300.
            data.LastWinLeaderboardPointsBonus = PointsPerLevel * data.TotalWins;
            data.LeaderbardPoints += data.LastWinLeaderboardPointsBonus;
            Context.RevenueModule.Give(Context.CampaignModule.GetRevenue(command.Result, def.Id));
            // A level's own reward is paid only the first time it is won in any run.
            if (!string.IsNullOrEmpty(def.RevenueId) && !data.CollectedRevenues.Contains(def.RevenueId))
            {
                data.CollectedRevenues.Add(def.RevenueId);
                Context.RevenueModule.Give(def.RevenueId);
            }
            // Winning the last level ends the run as completed.
            if (data.TotalWins >= TowerEvents.Count)
            {
                data.ChallengeStarted = false;
                data.TowerCompleted = true;
            }
            return true;
        }
    }
}
