/*
 * Builds the SportsmanState a new user starts with, entirely from the Definitions passed in. It
 * sets fixed starting values and fills every energy pool. It lists every campaign level as open or
 * locked and adds the default outfit for the male character. It picks the first weapon, banner and
 * style that have no locker. It adds a quest state for each quest it takes.
 */
using System.Linq;
using PestelLib.SharedLogic.Defs;
using PestelLib.SharedLogic.Modules;
using S;

namespace PestelLib.SharedLogic
{
    /// <summary>A new fencer's profile, built from the definitions.</summary>
    public static class DefaultState
    {
        public static SportsmanState CreateDefaultState(Definitions defs, int userId)
        {
            // The seed masks off the sign bit so it is never negative: a userId of -5 gives
            // 2147483643, while 42 stays 42.
            var state = new SportsmanState
            {
                UserId = userId,
                Character = PlayerChar.Man,
                RandomSeed = userId & 0x7fffffff,
                Version = StateVersionModule.CurrentVersion,
                PvpState = new PvpState(),
                TournamentRating = new EloPlayer { Rating = PvpModule.StartRating },
                QuestLogicData = new QuestLogicData(),
                WinStatistics = new WinStatistics(),
                PlayerStatistics = new PlayerStatistics(),
                TierFightStatistics = new OnTierFightStatistics(),
                MkTowerState = new MkTowerState(),
                Energy = FullEnergy(defs, EnergyType.EnergyTypeStandard),
                PVPEnergy = FullEnergy(defs, EnergyType.EnergyTypePVP),
                MkEnergy = FullEnergy(defs, EnergyType.EnergyTypeMK),
                AdvertisementEnergy = FullEnergy(defs, EnergyType.EnergyTypeAdvertisement),
            };
            // There is one entry per level definition, in definition order; a null UnlockedBy and
            // an empty one both count as opened.
            foreach (var level in defs.LevelDefs)
            {
                state.Levels.Add(new CampaignLevelState
                {
                    Id = level.Id,
                    EventState = string.IsNullOrEmpty(level.UnlockedBy) ? EventState.Opened : EventState.Locked
                });
            }
            // Character was set to Man just above, so only men's default parts are added, each
            // with an empty colour.
            foreach (var part in defs.CustomizationDefs.Where(x => x.Default && x.Gender == state.Character))
            {
                state.Customization.Add(new CustomizationPartState { Part = part.Part, Id = part.Id, Color = "" });
            }
            // The first definition without a locker is used. When none exists, the id becomes an
            // empty string rather than null.
            var weapon = defs.WeaponDefs.FirstOrDefault(x => string.IsNullOrEmpty(x.LockerId));
            state.EquippedWeapon = weapon != null ? weapon.Id : "";
            var banner = defs.Banners.FirstOrDefault(x => string.IsNullOrEmpty(x.LockerId));
            state.Banner = banner != null ? banner.Id : "";
            var style = defs.Styles.FirstOrDefault(x => string.IsNullOrEmpty(x.LockerId));
            if (style != null)
            {
                state.CurrentActionsSetId = style.Id;
                // The starting style opens exactly its attack, feint and defence actions, already
                // activated; its Actions array is not read here.
                foreach (var action in new[] { style.Attack, style.Fient, style.Defend })
                {
                    state.OpenedActions.Add(new BattleActionState { Type = action, IsActivated = true });
                }
            }
            // PvP quests are capped at PvpQuestCount, taken in definition order. All other quests
            // are added after them, so the PvP ones come first in QuestState.
            foreach (var quest in defs.Quests.Where(x => x.QuestClass == QuestClass.PvpQuest).Take(QuestModule.PvpQuestCount))
            {
                state.QuestState.Add(new QuestState { Id = quest.Id });
            }
            foreach (var quest in defs.Quests.Where(x => x.QuestClass != QuestClass.PvpQuest))
            {
                state.QuestState.Add(new QuestState { Id = quest.Id });
            }
            return state;
        }

        private static EnergyState FullEnergy(Definitions defs, EnergyType type)
        {
            // Pools are matched by the enum member's name. An EnergyDef whose tag is spelled
            // differently leaves that pool starting at 0.
            var def = defs.Energy.FirstOrDefault(x => x.EnergyTag == type.ToString());
            return new EnergyState { Amount = def != null ? def.MaxAmount : 0 };
        }
    }
}
