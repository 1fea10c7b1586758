/*
 * Gathers the leaderboard state for the player and the MkTower state into one object made only of
 * value holders, with no logic of its own. Each scalar value sits in a private readonly
 * Property<T> and is exposed twice: once as the holder itself, and once as a plain value whose
 * getter and setter call GetValue and SetValue. Nested contexts (two energy slots, the style
 * groups locker and money) sit in public VariableContext fields built with a null argument and are
 * reached through accessors over their Value. Lists sit in Collection fields that have no setter.
 * Whatever code fills this object decides what the values mean and when they change.
 */
using PestelLib.SharedLogic;
using UiData;

namespace Fencing
{
    /// <summary>
    /// Implements IModelReference only through the Model auto-property at the end of the MkTower
    /// region; Context is the same base that LeaderboardPlayerContext uses.
    /// </summary>
    public class LeaderboardContext : Context, IModelReference
    {
        /// <summary>
        /// The VariableContext fields are public, so callers can reach the holder as well as its
        /// Value. Both energy slots are built from a null argument, so code reading MkEnergy or
        /// AdvertisementEnergy should not assume an EnergyContext exists until one has been
        /// assigned.
        /// </summary>
        public readonly VariableContext<EnergyContext> MkEnergyEzVariableContext = new VariableContext<EnergyContext>(null);
        public readonly VariableContext<EnergyContext> AdvertisementEnergyEzVariableContext = new VariableContext<EnergyContext>(null);
        /// <summary>
        /// Every holder below is readonly and created with the object. Code that keeps a reference
        /// to a Property or Collection therefore keeps the same instance for the object's whole
        /// lifetime, and updates must go through that instance.
        /// </summary>
        private readonly Collection<LeaderboardPlayerContext> _topPlayers = new Collection<LeaderboardPlayerContext>();
        private readonly Property<bool> _privateIsPlayerInTop = new Property<bool>();
        private readonly Property<bool> _privateIsLeaderboardLoaded = new Property<bool>();
        private readonly Property<string> _privatePlayerNameProperty = new Property<string>();
        /// <summary>
        /// Points are stored as long and the place as int, the same types LeaderboardPlayerContext
        /// uses, so a row's values can be copied across without conversion.
        /// </summary>
        private readonly Property<long> _privateLeaderboardPointsProperty = new Property<long>();
        private readonly Property<bool> _privateIsStylesVisitedProperty = new Property<bool>();
        private readonly Property<int> _privatePlaceIndexProperty = new Property<int>();
        private readonly Property<string> _privateCountryProperty = new Property<string>();
        public readonly VariableContext<LockerContext> StyleGroupsLockerEzVariableContext = new VariableContext<LockerContext>(null);

        public EnergyContext MkEnergy
        {
            get { return MkEnergyEzVariableContext.Value; }
            set { MkEnergyEzVariableContext.Value = value; }
        }

        public EnergyContext AdvertisementEnergy
        {
            get { return AdvertisementEnergyEzVariableContext.Value; }
            set { AdvertisementEnergyEzVariableContext.Value = value; }
        }

        /// <summary>
        /// Returns the same Collection on every call and has no setter, so the top list is
        /// refreshed by changing its contents in place rather than by replacing it.
        /// </summary>
        public Collection<LeaderboardPlayerContext> TopPlayers
        {
            get { return _topPlayers; }
        }

        public Property<bool> IsPlayerInTopProperty
        {
            get { return _privateIsPlayerInTop; }
        }

        /// <summary>
        /// The plain-value form and IsPlayerInTopProperty share one holder, so a write through
        /// either one is seen when reading through the other.
        /// </summary>
        public bool IsPlayerInTop
        {
            get { return IsPlayerInTopProperty.GetValue(); }
            set { IsPlayerInTopProperty.SetValue(value); }
        }

        public Property<bool> IsLeaderboardLoadedProperty
        {
            get { return _privateIsLeaderboardLoaded; }
        }

        public bool IsLeaderboardLoaded
        {
            get { return IsLeaderboardLoadedProperty.GetValue(); }
            set { IsLeaderboardLoadedProperty.SetValue(value); }
        }

        public Property<string> PlayerNameProperty
        {
            get { return _privatePlayerNameProperty; }
        }

        public string PlayerName
        {
            get { return PlayerNameProperty.GetValue(); }
            set { PlayerNameProperty.SetValue(value); }
        }

        public Property<long> LeaderboardPointsProperty
        {
            get { return _privateLeaderboardPointsProperty; }
        }

        public long LeaderboardPoints
        {
            get { return LeaderboardPointsProperty.GetValue(); }
            set { LeaderboardPointsProperty.SetValue(value); }
        }

        public Property<bool> IsStylesVisitedProperty
        {
            get { return _privateIsStylesVisitedProperty; }
        }

        public bool IsStylesVisited
        {
            get { return IsStylesVisitedProperty.GetValue(); }
            set { IsStylesVisitedProperty.SetValue(value); }
        }

        public Property<int> PlaceIndexProperty
        {
            get { return _privatePlaceIndexProperty; }
        }

        /// <summary>
        /// PlaceIndex is kept beside the top list, so the player's own place can be shown even when
        /// IsPlayerInTop is false; nothing here keeps the two consistent.
        /// </summary>
        public int PlaceIndex
        {
            get { return PlaceIndexProperty.GetValue(); }
            set { PlaceIndexProperty.SetValue(value); }
        }

        public Property<string> CountryProperty
        {
            get { return _privateCountryProperty; }
        }

        public string Country
        {
            get { return CountryProperty.GetValue(); }
            set { CountryProperty.SetValue(value); }
        }

        /// <summary>
        /// Built like the energy slots, from a null argument, even though it is declared after the
        /// Property fields.
        /// </summary>
        public LockerContext StyleGroupsLocker
        {
            get { return StyleGroupsLockerEzVariableContext.Value; }
            set { StyleGroupsLockerEzVariableContext.Value = value; }
        }

        #region MkTower

        /// <summary>
        /// The MkTower values follow the same pattern: private Property or Collection holders, plus
        /// a public VariableContext for Money.
        /// </summary>
        private readonly Property<bool> _privateIsMkTowerStarted = new Property<bool>();
        private readonly Property<bool> _privateIsElevatorEnabled = new Property<bool>();
        private readonly Collection<MkContestContext> _mkContestContexts = new Collection<MkContestContext>();
        private readonly Property<int> _privateTowerLevel = new Property<int>();
        private readonly Property<int> _privateTotalWins = new Property<int>();
        /// <summary>
        /// Money also starts from a null argument, so it needs the same null care as the energy
        /// slots.
        /// </summary>
        public readonly VariableContext<MoneyContext> MoneyEzVariableContext = new VariableContext<MoneyContext>(null);
        private readonly Property<bool> _privateIsFirstTime = new Property<bool>();
        private readonly Collection<TowerStepContext> _privateRewardSteps = new Collection<TowerStepContext>();
        private readonly Property<string> _privateEventNameProperty = new Property<string>();
        private readonly Property<string> _privateTimeLeftProperty = new Property<string>();
        private readonly Property<bool> _privateTowerFinishedProperty = new Property<bool>();
        private readonly Property<bool> _privateFinishConfirmedProperty = new Property<bool>();
        private readonly Property<bool> _privateShowTimerProperty = new Property<bool>();
        private readonly Property<bool> _privateLockFightProperty = new Property<bool>();

        public Property<bool> IsMkTowerStartedProperty
        {
            get { return _privateIsMkTowerStarted; }
        }

        public bool IsMkTowerStarted
        {
            get { return IsMkTowerStartedProperty.GetValue(); }
            set { IsMkTowerStartedProperty.SetValue(value); }
        }

        public Property<bool> IsElevatorEnabledProperty
        {
            get { return _privateIsElevatorEnabled; }
        }

        public bool IsElevatorEnabled
        {
            get { return IsElevatorEnabledProperty.GetValue(); }
            set { IsElevatorEnabledProperty.SetValue(value); }
        }

        public Collection<MkContestContext> MkContestContexts
        {
            get { return _mkContestContexts; }
        }

        public Property<int> TowerLevelProperty
        {
            get { return _privateTowerLevel; }
        }

        public int TowerLevel
        {
            get { return TowerLevelProperty.GetValue(); }
            set { TowerLevelProperty.SetValue(value); }
        }

        public Property<int> TotalWinsProperty
        {
            get { return _privateTotalWins; }
        }

        public int TotalWins
        {
            get { return TotalWinsProperty.GetValue(); }
            set { TotalWinsProperty.SetValue(value); }
        }

        public MoneyContext Money
        {
            get { return MoneyEzVariableContext.Value; }
            set { MoneyEzVariableContext.Value = value; }
        }

        public Property<bool> IsFirstTimeProperty
        {
            get { return _privateIsFirstTime; }
        }

        public bool IsFirstTime
        {
            get { return IsFirstTimeProperty.GetValue(); }
            set { IsFirstTimeProperty.SetValue(value); }
        }

        /// <summary>
        /// RewardSteps, like MkContestContexts, has no setter; tower steps are added to or cleared
        /// from this one Collection.
        /// </summary>
        public Collection<TowerStepContext> RewardSteps
        {
            get { return _privateRewardSteps; }
        }

        /// <summary>
        /// The accessor name and the field name differ (CurrentEventName and
        /// _privateEventNameProperty), so a search by either name finds only half of the pair.
        /// </summary>
        public Property<string> CurrentEventNameProperty
        {
            get { return _privateEventNameProperty; }
        }

        public string CurrentEventName
        {
            get { return CurrentEventNameProperty.GetValue(); }
            set { CurrentEventNameProperty.SetValue(value); }
        }

        public Property<string> TimeLeftProperty
        {
            get { return _privateTimeLeftProperty; }
        }

        /// <summary>
        /// TimeLeft is stored as a ready string; nothing here computes or formats the remaining
        /// time, so whatever sets it must also refresh it.
        /// </summary>
        public string TimeLeft
        {
            get { return TimeLeftProperty.GetValue(); }
            set { TimeLeftProperty.SetValue(value); }
        }
        
        public Property<bool> TowerFinishedProperty
        {
            get { return _privateTowerFinishedProperty; }
        }

        /// <summary>
        /// TowerFinished and FinishConfirmed are independent holders; setting one does not change
        /// the other.
        /// </summary>
        public bool TowerFinished
        {
            get { return TowerFinishedProperty.GetValue(); }
            set { TowerFinishedProperty.SetValue(value); }
        }

        public Property<bool> FinishConfirmedProperty
        {
            get { return _privateFinishConfirmedProperty; }
        }

        public bool FinishConfirmed
        {
            get { return FinishConfirmedProperty.GetValue(); }
            set { FinishConfirmedProperty.SetValue(value); }
        }

        public Property<bool> ShowTimerProperty
        {
            get { return _privateShowTimerProperty; }
        }

        public bool ShowTimer
        {
            get { return ShowTimerProperty.GetValue(); }
            set { ShowTimerProperty.SetValue(value); }
        }

        public Property<bool> LockFightProperty
        {
            get { return _privateLockFightProperty; }
        }

        public bool LockFight
        {
            get { return LockFightProperty.GetValue(); }
            set { LockFightProperty.SetValue(value); }
        }

        /// <summary>
        /// Model is a plain auto-property rather than a Property holder, so assigning it does not
        /// go through SetValue the way the other values do.
        /// </summary>
        public object Model { get; set; }

        #endregion
    }
}
