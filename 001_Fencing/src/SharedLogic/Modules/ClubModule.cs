/*
 * Runs the club mission cycle through its commands. UpdateAvailableMissions gives a mission to
 * each unlocked slot that has none. StartMission sends the free friends and draws the outcome at
 * once. CompleteMission marks the mission finished once its duration has passed, and GiveRevenue
 * removes it, paying only if it was won. Mission states live in State.ClubMissionStates, and
 * completed ids in State.ClubCompletedMisttions decide a slot's next mission. A friend is occupied
 * while in any started, unfinished mission; CommandClubRemoveMissionsWithFriends drops all such
 * missions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PestelLib.SharedLogic.Defs;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>
    /// Club missions: each open slot holds a mission; friends are sent on it, and after its
    /// duration it is won or lost as drawn at the start from the win probability. A won mission
    /// pays its first reward when the player takes it.
    /// </summary>
    public class ClubModule : SharedLogicModule
    {
        public ClubModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandClubUpdateAvailableMissions>(x => UpdateAvailableMissions());
            Handle<CommandClubStartMission>(StartMission);
            Handle<CommandClubCompleteMission>(x => CompleteMission(x.MissionId));
            Handle<CommandClubGiveRevenue>(x => GiveRevenue(x.MissionId));
            Handle<CommandClubRemoveMissionsWithFriends>(x => State.ClubMissionStates.RemoveAll(m => m.WasStarted && !m.Completed));
        }

        public event Action<string, int, int> OnMissionStarted = (id, friends, levels) => { };
        public event Action<string> OnMissionCompleted = x => { };
        /// <summary>Mission id and the reward id paid.</summary>
        public event Action<string, string> OnMoneyReceived = (id, revenue) => { };

        public List<ClubMissionState> GetMissionsClone()
        {
            return State.ClubMissionStates.Select(x =>
            {
                // The friend ids are copied into the clone's own list, so the clone shares no list
                // with the state.
                var clone = new ClubMissionState { Id = x.Id, WasStarted = x.WasStarted, Result = x.Result, Timestamp = x.Timestamp, Completed = x.Completed };
                clone.Friends.AddRange(x.Friends);
                return clone;
            }).ToList();
        }

        public bool HaveAnyCompletedMissions
        {
            // Completed missions stay in the list until GiveRevenue removes them, so this is true
            // while a finished mission waits to be taken.
            get { return State.ClubMissionStates.Any(x => x.Completed); }
        }

        public List<ClubMissionRevenue> GetPossibleRevenues(string missionId)
        {
            var def = Def(missionId);
            return def != null ? def.Revenues : new List<ClubMissionRevenue>();
        }

        public bool GetResult(string missionId)
        {
            var state = Mission(missionId);
            // An unknown mission reads as lost.
            return state != null && state.Result;
        }

        /// <summary>Start time in DateTime ticks.</summary>
        public long StartTimestamp(string missionId)
        {
            var state = Mission(missionId);
            // Zero when the mission has no state.
            return state != null ? state.Timestamp : 0;
        }

        public bool IsFriendOccupied(string friendId)
        {
            return GetFriendMissionId(friendId) != null;
        }

        public string GetFriendMissionId(string friendId)
        {
            // A completed mission frees its friends even before its reward is taken.
            var state = State.ClubMissionStates.FirstOrDefault(x => x.WasStarted && !x.Completed && x.Friends.Contains(friendId));
            return state != null ? state.Id : null;
        }

        /// <summary>Each friend adds a share by experience to the easier the mission, the more.</summary>
        public float GetWinProbability(string missionId, List<SportsmanState> friends)
        {
            var def = Def(missionId);
            if (def == null || friends.Count == 0)
            {
                return 0f;
            }
            // Math.Max keeps a FriendsCount of zero from dividing by zero; friends beyond the
            // needed count add nothing.
            var needed = Math.Max(1, def.FriendsCount);
            // For example, with Difficulty 0.4, FriendsCount 3 and two friends: (1 - 0.4) * 2 / 3
            // = 0.4.
            var chance = (1 - def.Difficulty) * Math.Min(friends.Count, needed) / needed;
            chance += Context.PerkModule.GetPercCoeff(PerkType.PerkFacebookFriendsGiveMoreChances) ?? 0f;
            // The perk bonus is added before clamping, so the result stays between 0 and 1.
            return (float)Math.Max(0, Math.Min(1, chance));
        }

        private ClubMission Def(string missionId)
        {
            return Defs.ClubMission.FirstOrDefault(x => x.Id == missionId);
        }

        private ClubMissionState Mission(string missionId)
        {
            return State.ClubMissionStates.FirstOrDefault(x => x.Id == missionId);
        }

        private static string FriendId(SportsmanState friend)
        {
            // A friend is keyed by Facebook id when there is one, otherwise by user id; the stored
            // Friends lists and the occupation checks use the same key.
            return string.IsNullOrEmpty(friend.FacebookId) ? friend.UserId.ToString() : friend.FacebookId;
        }

        /// <summary>Every unlocked slot without a mission gets the next mission of that slot.</summary>
        private void UpdateAvailableMissions()
        {
            foreach (var slot in Defs.ClubMissionSlots)
            {
                if (Context.LockerModule.IsLocked(slot.LockerId))
                {
                    continue;
                }
                var missions = Defs.ClubMission.Where(x => x.SlotId == slot.Id).ToList();
                // A slot is skipped while any of its missions has a state, whether started or not.
                if (missions.Count == 0 || State.ClubMissionStates.Any(x => missions.Any(m => m.Id == x.Id)))
                {
                    continue;
                }
                // Missions rotate in defs order by the number of completions in the slot: with 3
                // missions and 4 completions, index 4 % 3 = 1 comes next.
                var done = State.ClubCompletedMisttions.Count(x => missions.Any(m => m.Id == x));
                State.ClubMissionStates.Add(new ClubMissionState { Id = missions[done % missions.Count].Id });
            }
        }

        private void StartMission(CommandClubStartMission command)
        {
            var def = Def(command.MissionId);
            var state = Mission(command.MissionId);
            if (def == null || state == null || state.WasStarted)
            {
                Refuse("CommandClubStartMission", "mission " + command.MissionId + " can't start");
                return;
            }
            // Friends already on another running mission are dropped; the mission starts with
            // whoever is left.
            var friends = command.Friends.Where(x => !IsFriendOccupied(FriendId(x))).ToList();
            if (friends.Count == 0)
            {
                Refuse("CommandClubStartMission", "no free friends");
                return;
            }
            state.WasStarted = true;
            state.Timestamp = Now;
            state.Friends.AddRange(friends.Select(FriendId));
            // The outcome is fixed here from the win probability of the friends actually sent; a
            // draw below that probability is a win.
            state.Result = NextRandom() < GetWinProbability(def.Id, friends);
            // The last argument is the sum of the sent friends' Experience.
            OnMissionStarted(def.Id, friends.Count, friends.Sum(x => x.Experience));
        }

        /// <summary>The mission ends once its duration (shortened by the club perk) has passed.</summary>
        private void CompleteMission(string missionId)
        {
            var def = Def(missionId);
            var state = Mission(missionId);
            if (def == null || state == null || !state.WasStarted || state.Completed)
            {
                Refuse("CommandClubCompleteMission", "mission " + missionId + " is not running");
                return;
            }
            // A perk coefficient of 0.25 gives speed 0.75, so a 3600-second mission ends after
            // 2700 seconds.
            var speed = 1 - (Context.PerkModule.GetPercCoeff(PerkType.PerkClubMissionsSpeed) ?? 0f);
            // Duration is in seconds, so it is converted to ticks before it is compared with
            // Timestamp.
            if (Now < state.Timestamp + (long)(def.Duration * TimeSpan.TicksPerSecond * speed))
            {
                Refuse("CommandClubCompleteMission", "mission " + missionId + " is not over yet");
                return;
            }
            state.Completed = true;
            // Adding the id here moves the slot's rotation on for the next
            // UpdateAvailableMissions.
            State.ClubCompletedMisttions.Add(missionId);
            Context.QuestModule.Register(QuestType.QuestFinishClubMission, 1);
            OnMissionCompleted(missionId);
        }

        /// <summary>Takes a finished mission off its slot, paying its reward when it was won.</summary>
        private void GiveRevenue(string missionId)
        {
            var def = Def(missionId);
            var state = Mission(missionId);
            if (def == null || state == null || !state.Completed)
            {
                Refuse("CommandClubGiveRevenue", "mission " + missionId + " is not finished");
                return;
            }
            // The mission is removed even when it was lost, which frees its slot for
            // UpdateAvailableMissions.
            State.ClubMissionStates.Remove(state);
            if (!state.Result || def.Revenues.Count == 0)
            {
                return;
            }
            // GetPossibleRevenues returns the whole list, but only this entry is given.
            var revenueId = def.Revenues[0].RevenueId;
            Context.RevenueModule.Give(revenueId);
            OnMoneyReceived(missionId, revenueId);
        }
    }
}
