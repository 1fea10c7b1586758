/*
 * Daily reward popup. DailyRewardContext and DailyRewardItemContext are bindable view models, with
 * each value kept in a Property that the UI observes, and DailyRewardsScreen fills them from the
 * daily reward defs and the player's current day. Awake creates and binds the context, and Start
 * injects dependencies, subscribes to the module's reward event and builds one item per day.
 * GetReward closes the screen and sends the claim command. The reward event then opens a splash
 * showing the granted revenue, and OnDestroy removes the subscription.
 */
using System.Linq;
using PestelLib.UI;
using PestelLib.SharedLogic;
using UiData;
using UnityDI;
using PestelLib.SharedLogic.Defs;
using PestelLib.Localization;
using PestelLib.SharedLogicClient;
using UnityEngine;
using S;

namespace Fencing
{
    public class DailyRewardContext : Context , IModelReference
    {
		private readonly Collection<DailyRewardItemContext> _privateRewards = new Collection<DailyRewardItemContext>();
		private readonly Property<int> _privateCurrentDayProperty = new Property<int>();

		public DailyRewardContext()
		{
		}

        /// <summary>
        /// Points back to the screen that owns this context; it is set in Awake.
        /// </summary>
        public object Model { get; set; }

		public Collection<DailyRewardItemContext> Rewards
		{
			get
			{
				return _privateRewards;
			}
		}
		
		
		public Property<int> CurrentDayProperty
		{
			get
			{
				return _privateCurrentDayProperty;
			}
		}
		
		/// <summary>
		/// Reads and writes go through CurrentDayProperty, so a set reaches any binding on that
		/// property.
		/// </summary>
		public int CurrentDay
		{
			get
			{
				return CurrentDayProperty.GetValue();
			}
			set
			{
				CurrentDayProperty.SetValue(value);
			}
		}
    }

    public class DailyRewardItemContext : Context
    {
		private readonly Property<int> _privateDayNumProperty = new Property<int>();
		private readonly Property<string> _privateDayCaptionProperty = new Property<string>();
		private readonly Property<string> _privateIconProperty = new Property<string>();
		private readonly Property<string> _privateDescriptionProperty = new Property<string>();
		private readonly Property<bool> _privatePastDayProperty = new Property<bool>();

		public DailyRewardItemContext()
		{
		}
		
		public Property<int> DayNumProperty
		{
			get
			{
				return _privateDayNumProperty;
			}
		}
		
		public int DayNum
		{
			get
			{
				return DayNumProperty.GetValue();
			}
			set
			{
				DayNumProperty.SetValue(value);
			}
		}
		
		public Property<string> DayCaptionProperty
		{
			get
			{
				return _privateDayCaptionProperty;
			}
		}
		
		public string DayCaption
		{
			get
			{
				return DayCaptionProperty.GetValue();
			}
			set
			{
				DayCaptionProperty.SetValue(value);
			}
		}
		
		public Property<string> IconProperty
		{
			get
			{
				return _privateIconProperty;
			}
		}
		
		public string Icon
		{
			get
			{
				return IconProperty.GetValue();
			}
			set
			{
				IconProperty.SetValue(value);
			}
		}
		
		public Property<string> DescriptionProperty
		{
			get
			{
				return _privateDescriptionProperty;
			}
		}
		
		public string Description
		{
			get
			{
				return DescriptionProperty.GetValue();
			}
			set
			{
				DescriptionProperty.SetValue(value);
			}
		}
		
		public Property<bool> PastDayProperty
		{
			get
			{
				return _privatePastDayProperty;
			}
		}
		
		/// <summary>
		/// True for days before the current day; it is set once, when the list is built.
		/// </summary>
		public bool PastDay
		{
			get
			{
				return PastDayProperty.GetValue();
			}
			set
			{
				PastDayProperty.SetValue(value);
			}
		}
    }

    public class DailyRewardsScreen : MonoBehaviour
    {
        private DailyRewardContext _viewModel;

        [Dependency] 
        private Gui _gui;
        [Dependency] 
        private SharedLogicCore _sharedLogicCore;
        [Dependency] 
        private LocalizationData _localizationData;
        [Dependency]
        private CommandProcessor _commandProcessor;

        /// <summary>
        /// Awake only creates the context and binds it to UIRootContext. Injected fields are still
        /// unset here because BuildUp happens in Start.
        /// </summary>
        void Awake()
        {
            _viewModel = new DailyRewardContext();
            _viewModel.Model = this;
            GetComponent<UIRootContext>().SetContext(_viewModel);
        }

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);

            // Subscribed before the list is built and removed in OnDestroy, so the handler lives
            // exactly as long as the screen.
            _sharedLogicCore.Context.DailyRewardsModule.OnDailyRewardGiven += OnDailyRewardGiven;

            // Day numbers are looked up as 1 through Count, so the defs must contain a reward for
            // each day in that range; First throws for a missing day.
            for (int i = 0; i < _sharedLogicCore.Defs.DailyRewards.Count; i++)
            {
                var defDailyReward = _sharedLogicCore.Defs.DailyRewards.First(x => x.Day == i + 1);
                var revenueDef = _sharedLogicCore.Defs.Revenues.First(x => x.Id == defDailyReward.RevenueId);

                _viewModel.Rewards.Add(new DailyRewardItemContext
                {
                    DayCaption = string.Format(_localizationData.Get("daily_reward_day_num"), defDailyReward.Day),
                    DayNum = defDailyReward.Day,
                    Description = _localizationData.Get(revenueDef.Description),
                    Icon = revenueDef.Icon,
                    PastDay = defDailyReward.Day < _sharedLogicCore.Context.DailyRewardsModule.GetCurrentDay()
                });
                // Example: with seven rewards and current day 3, days 1 and 2 get PastDay, and
                // index 2 (day 3) is selected.
                if (defDailyReward.Day == _sharedLogicCore.Context.DailyRewardsModule.GetCurrentDay())
                    _viewModel.Rewards.SelectItem(i);
                _viewModel.CurrentDay = _sharedLogicCore.Context.DailyRewardsModule.GetCurrentDay();
            }
        }

        void OnDestroy()
        {
            _sharedLogicCore.Context.DailyRewardsModule.OnDailyRewardGiven -= OnDailyRewardGiven;
        }

        [BindableMethod]
        public void GetReward()
        {
            // Closing comes first. Any splash for the reward comes from OnDailyRewardGiven, not
            // from this method.
            _gui.Close(gameObject);
            var command = new CommandClaimDailyReward();
            _commandProcessor.ExecuteCommand(command);
        }

        /// <summary>
        /// Picks the splash by reward type. Currency rewards (Ingame or Real above zero) get a
        /// plain splash. Otherwise a reward with a LockerId gets a splash whose second callback
        /// opens the customization screen on the unlocked item. Any other reward shows nothing.
        /// </summary>
        void OnDailyRewardGiven(RevenueDef revenueDef)
        {
            MessageBoxScreen tmp=null;

            if(revenueDef.Ingame>0 || revenueDef.Real>0)
            {
                tmp = MessageBoxScreen.Show(null, null, null, "unlock_yes",
                                            () => { },
                                            () => { },
                                            () => { },
                                            "RewardSplashScreen");
            }
            else
            if(!string.IsNullOrEmpty(revenueDef.LockerId))
            {
                tmp = MessageBoxScreen.Show(
                    null, null, null,
                    "splash_button",
                    () => { },
                    () =>
                    {
                        // Looks first for a banner with the reward's locker, then for a
                        // customization def of the player's gender with that locker. If neither
                        // exists, the customization screen stays open with no focus.
                        var gender = _sharedLogicCore.Context.Queries.Gender;

                        var customizationScreen = _gui.Show<CustomizationScreen>(GuiScreenType.System, false);
                        var bundleDef = _sharedLogicCore.Defs.Banners.FirstOrDefault(x => x.LockerId == revenueDef.LockerId);
                        if( bundleDef!=null )
                        {
                            customizationScreen.FocusOnPart(bundleDef.Id);
                        }
                        else
                        {
                            var part = _sharedLogicCore.Defs.CustomizationDefs.FirstOrDefault(x => x.Gender == gender && x.LockerId == revenueDef.LockerId);
                            if ( part == null )
                                return;

                            customizationScreen.FocusOnPart(part.Id);
                        }
                    },
                    () => { },
                    "RewardSplashScreen");
            }

            // tmp stays null when neither branch applied, so no revenue is attached.
            if (tmp == null)
                return;

            // The MessageBoxRevenueScreen component of the RewardSplashScreen prefab receives the
            // revenue to display.
            var revScr = tmp.GetComponent<MessageBoxRevenueScreen>();
            revScr.SetRevenue( revenueDef );
        }
    }
}
