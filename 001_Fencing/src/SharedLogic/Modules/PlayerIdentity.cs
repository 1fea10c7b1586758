/*
 * Keeps the player's identity in the profile: registration sets name and country, while other
 * commands store login ids, a user id override, the gender and lists of visited menus, spotted
 * items and statistic flags. The list commands add each id only once. Queries read the state
 * directly, and GetUnusedRevenueCount also consults quest definitions.
 */
using System;
using System.Linq;
using S;

namespace PestelLib.SharedLogic.Modules
{
    /// <summary>Who the player is: name, gender, countries, logins, and what the player has already seen.</summary>
    public class PlayerIdentity : SharedLogicModule
    {
        public PlayerIdentity(SharedLogicCore core) : base(core)
        {
            Handle<CommandRegistration>(Registration);
            Handle<CommandSetMenuVisited>(x => AddOnce(State.VisitedMenus, x.MenuId));
            Handle<CommandSetItemSpotted>(x => AddOnce(State.SpottedItems, x.ItemId));
            Handle<CommandSetStatisticFlag>(x =>
            {
                if (!State.StatisticFlags.Contains(x.Flag))
                {
                    State.StatisticFlags.Add(x.Flag);
                }
            });
            // Each login command overwrites the stored id with whatever the command carries.
            Handle<CommandFacebookLogin>(x => State.FacebookId = x.FacebookId);
            Handle<CommandPlayGamesLogin>(x => State.PlayGamesId = x.PlayGamesUserId);
            Handle<CommandGameCenterLogin>(x => State.GameCenterId = x.GameCenterUserId);
            Handle<CommandOverrideUserId>(x => State.UserId = x.NewId);
            // Writes the same field that wearing a customization item sets.
            Handle<CommandSetGender>(x => State.Character = x.Gender);
        }

        public event Action OnChangePlayerName = () => { };
        public event Action OnChangePlayerCountry = () => { };

        public string PlayerName
        {
            get { return State.Name; }
        }

        public string PlayerCountry
        {
            get { return State.Country; }
        }

        /// <summary>The country chosen at registration; the current one until then.</summary>
        public string HomeCountry
        {
            get { return string.IsNullOrEmpty(State.HomeCountry) ? State.Country : State.HomeCountry; }
        }

        public bool IsMenuVisited(string menuId)
        {
            return State.VisitedMenus.Contains(menuId);
        }

        public bool IsItemSpotted(string itemId)
        {
            return State.SpottedItems.Contains(itemId);
        }

        /// <summary>Achievements done whose reward has not been taken yet.</summary>
        public int GetUnusedRevenueCount()
        {
            // Counts quest states with an achievement definition whose completed count has reached
            // the definition's amount and whose reward is not marked used; states for unknown
            // quest ids are skipped before the lookups.
            return State.QuestState.Count(x => !x.RevenueUsed && Defs.QuestsById.ContainsKey(x.Id)
                && Defs.QuestsById[x.Id].QuestClass == QuestClass.Achievement
                && x.Completed >= Defs.QuestsById[x.Id].Amount);
        }

        /// <summary>Sets the name and country that are given (null or empty keeps the old one).</summary>
        private void Registration(CommandRegistration command)
        {
            // The country is checked before anything changes, so an unknown country leaves the
            // name unchanged as well.
            if (!string.IsNullOrEmpty(command.Country) && Defs.Countries.All(x => x.Id != command.Country))
            {
                Refuse("CommandRegistration", "unknown country " + command.Country);
                return;
            }
            if (!string.IsNullOrEmpty(command.Name) && command.Name != State.Name)
            {
                State.Name = command.Name;
                OnChangePlayerName();
            }
            if (!string.IsNullOrEmpty(command.Country))
            {
                // The home country is set only when asked, even when the current country stays the
                // same.
                if (command.SetHomeCountry)
                {
                    State.HomeCountry = command.Country;
                }
                if (command.Country != State.Country)
                {
                    State.Country = command.Country;
                    OnChangePlayerCountry();
                }
            }
        }

        /// <summary>
        /// Keeps each id at most once by checking the list before adding.
        /// </summary>
        private static void AddOnce(System.Collections.Generic.List<string> list, string id)
        {
            if (!list.Contains(id))
            {
                list.Add(id);
            }
        }
    }
}
