/*
 * Keeps three kinds of player statistics, each created on first access inside the profile state.
 * WinStatisticsModule counts PvE and PvP battles, wins, the win streak and wins per style group
 * from RegisterBattle. PlayerStatisticsModule counts fights for the current tier, which a command
 * resets, along with lifetime money, experience and weapon and style use. PlayerSkillModule turns
 * DifficultySkillPoints into a one-based skill level and picks an AI behavior by that level.
 */
using System.Collections.Generic;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Wins, battles and win streaks, PvE and PvP.</summary>
    public class WinStatisticsModule : SharedLogicModule
    {
        public WinStatisticsModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandResetShowed>(x => Data.StatisticsResetShowed = true);
        }

        private WinStatistics Data
        {
            // The statistics object is created and stored on first access, so older profiles
            // without it still work.
            get { return State.WinStatistics ?? (State.WinStatistics = new WinStatistics()); }
        }

        public int PVEWins { get { return Data.WinsInPVE; } }
        public int PVPWins { get { return Data.WinsInPVP; } }
        public int TotalPVEBattles { get { return Data.TotalPVEBattles; } }
        public int TotalPVPBattles { get { return Data.TotalPVPBattles; } }
        public int MaxWinStreak { get { return Data.MaxWinStreak; } }

        public void RegisterBattle(bool pvp, bool win, string styleGroupId)
        {
            var data = Data;
            if (pvp)
            {
                data.TotalPVPBattles++;
            }
            else
            {
                data.TotalPVEBattles++;
            }
            // A loss resets the current streak but keeps MaxWinStreak. For example, after wins,
            // wins, a loss and a win, the current streak is 1 and the maximum is 2.
            if (!win)
            {
                data.CurrentWinStreak = 0;
                return;
            }
            if (pvp)
            {
                data.WinsInPVP++;
            }
            else
            {
                data.WinsInPVE++;
            }
            data.CurrentWinStreak++;
            data.MaxWinStreak = System.Math.Max(data.MaxWinStreak, data.CurrentWinStreak);
            // Style group wins count only for winning battles with a known group; a new group gets
            // its entry on its first win.
            if (!string.IsNullOrEmpty(styleGroupId))
            {
                var group = data.WinsWithStyleGroup.FirstOrDefault(x => x.StyleGroupId == styleGroupId);
                if (group == null)
                {
                    group = new WinWithStyleGroup { StyleGroupId = styleGroupId };
                    data.WinsWithStyleGroup.Add(group);
                }
                group.Amount++;
            }
        }
    }

    /// <summary>Totals for the profile screen and the fight counts of the current tier.</summary>
    public class PlayerStatisticsModule : SharedLogicModule
    {
        public PlayerStatisticsModule(SharedLogicCore core) : base(core)
        {
            Handle<CommandPlayerRegistrationDate>(x => State.RegistrationDate = Now);
            // Replacing the object resets every per-tier count at once; lifetime totals in
            // PlayerStatistics are kept.
            Handle<CommandCleanPlayerFightStaticTier>(x => State.TierFightStatistics = new OnTierFightStatistics());
        }

        private PlayerStatistics Data
        {
            get { return State.PlayerStatistics ?? (State.PlayerStatistics = new PlayerStatistics()); }
        }

        private OnTierFightStatistics Tier
        {
            get { return State.TierFightStatistics ?? (State.TierFightStatistics = new OnTierFightStatistics()); }
        }

        /// <summary>Registration time in DateTime ticks.</summary>
        public long DateRegistration { get { return State.RegistrationDate; } }
        public int TotalMoney { get { return Data.TotalMoney; } }
        public int TotalFight { get { return Tier.TotalFight; } }
        public int WinFight { get { return Tier.WinFight; } }
        public int LoseFight { get { return Tier.LoseFight; } }
        public int TryBossWin { get { return Tier.TryBossWin; } }

        /// <summary>The weapon used in most fights; the equipped one before any fight.</summary>
        public string FavoriteWeapon
        {
            // Falls back to the equipped weapon while no fight has been counted.
            get { return Favorite(Data.Weapons) ?? State.EquippedWeapon; }
        }

        /// <summary>The style group used in most fights; the current one before any fight.</summary>
        public string FavoriteStyleGroup
        {
            get { return Favorite(Data.Styles) ?? Context.StyleModule.CurrentStyleGroup; }
        }

        public void AddMoney(int amount)
        {
            // Only gains count toward lifetime money, so spending or zero amounts never lower it.
            if (amount > 0)
            {
                Data.TotalMoney += amount;
            }
        }

        public void AddExperience(int amount)
        {
            // The same amount goes to the current experience and to the lifetime total.
            State.Experience += amount;
            Data.TotalExperience += amount;
        }

        public void RegisterFight(bool win, bool boss)
        {
            State.PlayerTotalFight++;
            var tier = Tier;
            tier.TotalFight++;
            if (win)
            {
                tier.WinFight++;
            }
            else
            {
                tier.LoseFight++;
            }
            if (boss)
            {
                // The boss flag counts boss attempts, whatever the result.
                tier.TryBossWin++;
            }
            // The weapon and style group in use at the time of the fight are counted, and empty
            // names are skipped by Count.
            Count(Data.Weapons, State.EquippedWeapon);
            Count(Data.Styles, Context.StyleModule.CurrentStyleGroup);
        }

        private static void Count(List<NameCountStruct> counts, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            var item = counts.FirstOrDefault(x => x.Name == name);
            if (item == null)
            {
                item = new NameCountStruct { Name = name };
                counts.Add(item);
            }
            item.Count++;
        }

        private static string Favorite(List<NameCountStruct> counts)
        {
            // OrderByDescending is stable, so on a tie the name added first wins. An empty list
            // gives null, which triggers the caller's fallback.
            var best = counts.OrderByDescending(x => x.Count).FirstOrDefault();
            return best != null ? best.Name : null;
        }
    }

    /// <summary>The player's PvE skill picks how hard the AI fights.</summary>
    public class PlayerSkillModule : SharedLogicModule
    {
        public PlayerSkillModule(SharedLogicCore core) : base(core)
        {
        }

        /// <summary>One-based level: one per whole skill point gathered, at least 1.</summary>
        public int CurrentPveSkillLevel
        {
            // Points are truncated and one is added. For example, 2.5 points give level 3, and 0
            // to 0.99 points give level 1.
            get { return System.Math.Max(1, (int)State.DifficultySkillPoints + 1); }
        }

        public PestelLib.SharedLogic.Defs.AIBehaviorDef GetPveAiBehavior(PestelLib.SharedLogic.Defs.AISettingsDef settings, int levelIdx)
        {
            // With no behaviors configured, a default AIBehaviorDef is returned rather than
            // failing.
            if (settings.Behaviors.Count == 0)
            {
                return new PestelLib.SharedLogic.Defs.AIBehaviorDef();
            }
            // Levels past the end of the list use the last behavior; with 3 behaviors, index 5
            // picks index 2. An id not found in AiBehaviors also gives a default behavior.
            var id = settings.Behaviors[System.Math.Min(levelIdx, settings.Behaviors.Count - 1)];
            return Defs.AiBehaviors.FirstOrDefault(x => x.Id == id) ?? new PestelLib.SharedLogic.Defs.AIBehaviorDef();
        }

        public PestelLib.SharedLogic.Defs.AIBehaviorDef GetPveAiBehaviorBySkill(PestelLib.SharedLogic.Defs.AISettingsDef settings)
        {
            // The one-based skill level becomes a zero-based index, which is at least 0.
            return GetPveAiBehavior(settings, CurrentPveSkillLevel - 1);
        }

        /// <summary>A won fight raises the skill by a point, a lost one lowers it by half (not below 0).</summary>
        public void RegisterPveResult(bool win)
        {
            // Two losses undo one win, and the total never drops below zero. For example, one win
            // then one loss leaves 0.5 points, which is still level 1.
            State.DifficultySkillPoints = System.Math.Max(0f, State.DifficultySkillPoints + (win ? 1f : -0.5f));
        }
    }
}
