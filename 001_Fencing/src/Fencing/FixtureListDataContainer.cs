/*
 * Owns the shared FixtureListContext and fills its bracket. Start injects dependencies and creates
 * the view model, so both SetNewRandomOpponents and FixtureListScreen's Awake need Start to have
 * run first. SetNewRandomOpponents rebuilds all fourteen elements: the player, seven named
 * opponents and six empty later-round slots.
 */
using PestelLib.SharedLogic;
using PestelLib.SharedLogic.Defs;
using PestelLib.UI;
using S;
using System.Linq;
using UnityDI;
using UnityEngine;

namespace Fencing
{
    public class FixtureListDataContainer : MonoBehaviour
    {
        [Dependency]
        private Definitions _definitions;

        [Dependency]
        private Gui _Gui;

        [Dependency]

        private GameBBMediator _gameBbMediator;

        [Dependency]
        private SharedLogicCore _sharedLogicCore;

        [Dependency]
        private FixtureListDataContainer _fixtureListDataContainer;

        /// <summary>
        /// Public so FixtureListScreen can bind and mutate this same instance.
        /// </summary>
        public FixtureListContext _viewModel;

        System.Random rand;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);            
            _viewModel = new FixtureListContext();
        }

        public void SetNewRandomOpponents()
        {
            FixtureListElementContext playerElement = new FixtureListElementContext { IsPlayer = true, IsReal = true};
            playerElement.Name = _sharedLogicCore.Context.PlayerIdentity.PlayerName;
            _viewModel.Elements.Clear();
            _viewModel.Elements.Add(playerElement);

            var isMen = _sharedLogicCore.Context.Queries.Gender == PlayerChar.Man;

            // Names are taken in list order by index 1 to 7 from the opponent names of the tier's
            // current country, and index 0 is skipped. That country therefore needs at least eight
            // names, or the indexer throws.
            for (int i = 1; i < 8; ++i)
            {
                var tier = _gameBbMediator.CurrentLevel.Def.Tier;
                var tierDef = _definitions.LevelTiers.First(x => x.Tier == tier);

                var newElement = new FixtureListElementContext();
                var country = _sharedLogicCore.Context.CampaignModule.GetCurrentCountry(tierDef);
                var names = _definitions.OpponentNames.Where(x => x.CountryId == country.Id).ToList();
                if (isMen)
                {
                    newElement.Name = names[i].ManName;
                } else
                {
                    newElement.Name = names[i].WomanName;
                }

                // Element 1 is the player's opening opponent, so both slots of that pair carry
                // IsPlayer; FixtureListScreen clears both once stage 1 is reached.
                if (i == 1)
                {
                    newElement.IsPlayer = true;
                }
                _viewModel.Elements.Add(newElement);
            }

            // Indices 8 to 13 stay unnamed here; FixtureListScreen later copies the survivors of
            // each round into them.
            for (int i = 8; i < 14; ++i)
            {
                var newEmptyElement = new FixtureListElementContext();
                newEmptyElement.Name = string.Empty;
                _viewModel.Elements.Add(newEmptyElement);
            }
        }
    }
}
