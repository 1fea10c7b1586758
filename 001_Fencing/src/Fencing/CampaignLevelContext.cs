/*
 * View-model for one campaign level entry, with a bindable name, lock state, stars, icon and
 * description, plus an Id and a bound select action. Selecting the entry goes through the injected
 * game mediator, which tracks the current level and starts battles.
 */
using UiData;
using UnityDI;

namespace Fencing
{
    public class CampaignLevelContext : Context
    {
        [BindProperty] private readonly Property<string> _privateNameProperty = new Property<string>();
        [BindProperty] private readonly Property<bool> _privateIsLockedProperty = new Property<bool>();
        [BindProperty] private readonly Property<int> _privateStarsProperty = new Property<int>();
        [BindProperty] private readonly Property<string> _privateIconProperty = new Property<string>();
        [BindProperty] private readonly Property<string> _privateDescriptionProperty = new Property<string>();
        
        public CampaignLevelContext()
        {
            // Injection runs in the constructor, so _gameBbMediator is ready before
            // object-initializer assignments and before any OnSelect call.
            ContainerHolder.Container.BuildUp(this);
        }

        [Dependency]
        private GameBBMediator _gameBbMediator;

        /// <summary>
        /// Id is a plain property, not a bound one; OnSelect compares it with the mediator's
        /// current level.
        /// </summary>
        public string Id { get; set; }

        public Property<string> NameProperty => _privateNameProperty;

        public string Name
        {
            get => NameProperty.GetValue();
            set => NameProperty.SetValue(value);
        }

        public Property<bool> IsLockedProperty => _privateIsLockedProperty;

        public bool IsLocked
        {
            get => IsLockedProperty.GetValue();
            set => IsLockedProperty.SetValue(value);
        }

        public Property<int> StarsProperty => _privateStarsProperty;

        public int Stars
        {
            get => StarsProperty.GetValue();
            set => StarsProperty.SetValue(value);
        }

        public Property<string> IconProperty => _privateIconProperty;

        public string Icon
        {
            get => IconProperty.GetValue();
            set => IconProperty.SetValue(value);
        }

        public Property<string> DescriptionProperty => _privateDescriptionProperty;

        public string Description
        {
            get => DescriptionProperty.GetValue();
            set => DescriptionProperty.SetValue(value);
        }

        [BindableMethod]
        public void OnSelect()
        {
            // Selecting the level that is already current starts a regular campaign battle, while
            // a first selection only makes it current. For example, with A current, selecting B
            // records B, and selecting B again starts the battle.
            if (_gameBbMediator.CurrentLevelId == Id)
            {
                _gameBbMediator.SetBattleMode(S.CampaignEventType.CampaignEventTypeRegular);
                _gameBbMediator.CurrentGameMode = GameMode.Campaign;
                _gameBbMediator.StartBattle();
            }
            
            // This runs in both branches; after a battle start it writes the same Id again.
            _gameBbMediator.CurrentLevelId = Id;
        }
    }
}
