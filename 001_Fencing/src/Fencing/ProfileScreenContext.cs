/*
 * View-model for the profile screen. Each value lives in a private observable Property<T>, which
 * is exposed both as the Property itself for binding and as a plain get/set wrapper that calls
 * GetValue and SetValue. The fields cover Facebook pending and signed-in flags, Google Play and
 * Game Center availability, pending and signed-in flags, and the displayed statistics. Model is
 * fixed by the constructor; ProfileScreen passes itself.
 */
using UiData;

namespace Fencing
{
    public class ProfileScreenContext : Context, IModelReference
    {
        /// <summary>
        /// Facebook has only pending and signed-in flags; there is no availability flag for it.
        /// </summary>
        private readonly Property<bool> _privateIsLoggingInFBProperty = new Property<bool>();
        private readonly Property<bool> _privateIsLoggedInFBProperty = new Property<bool>();

        /// <summary>
        /// For Google Play, availability decides whether the option is offered, the pending flag
        /// covers an in-flight login, and the third flag holds the result.
        /// </summary>
        private readonly Property<bool> _privateIsLoggingInGooglePlayProperty = new Property<bool>();
        private readonly Property<bool> _privateIsGooglePlayAvailableProperty = new Property<bool>();
        private readonly Property<bool> _privateIsLoggedInGooglePlayProperty = new Property<bool>();

        /// <summary>
        /// The Game Center flags follow the same pattern as the Google Play ones.
        /// </summary>
        private readonly Property<bool> _privateIsLoggingInGameCenterProperty = new Property<bool>();
        private readonly Property<bool> _privateIsGameCenterAvailableProperty = new Property<bool>();
        private readonly Property<bool> _privateIsLoggedInGameCenterProperty = new Property<bool>();

        /// <summary>
        /// These are the displayed statistics. Until ProfileScreen writes them in OnEnable, the
        /// strings hold null and the numbers hold 0.
        /// </summary>
        private readonly Property<string> _privateNameProperty = new Property<string>();
        private readonly Property<int> _privateTotalBattles = new Property<int>();
        /// <summary>
        /// ProfileScreen writes a percentage here, from 0 to 100.
        /// </summary>
        private readonly Property<int> _privateWinPercent = new Property<int>();
        private readonly Property<int> _privateTotalMoney = new Property<int>();
        private readonly Property<int> _privateBestWinStreak = new Property<int>();
        private readonly Property<string> _privateFavoriteWeapon = new Property<string>();
        private readonly Property<string> _privateFavoriteGroupStyle = new Property<string>();
        
        /// <summary>
        /// This holds a country id that selects the banner.
        /// </summary>
        private readonly Property<string> _privateBannerId = new Property<string>();
        
        /// <summary>
        /// Model has a private setter, so this constructor is the only place it is set.
        /// </summary>
        public ProfileScreenContext(object model)
        {
            Model = model;
        }

        public Property<bool> IsLoggingInFBProperty
        {
            get { return _privateIsLoggingInFBProperty; }
        }

        /// <summary>
        /// ProfileScreen sets this flag when a Facebook login starts and clears it after the
        /// result.
        /// </summary>
        public bool IsLoggingInFB
        {
            get { return IsLoggingInFBProperty.GetValue(); }
            set { IsLoggingInFBProperty.SetValue(value); }
        }

        public Property<bool> IsLoggedInFBProperty
        {
            get { return _privateIsLoggedInFBProperty; }
        }

        /// <summary>
        /// This reflects the Facebook wrapper's actual login state, which ProfileScreen re-reads
        /// after every change.
        /// </summary>
        public bool IsLoggedInFB
        {
            get { return IsLoggedInFBProperty.GetValue(); }
            set { IsLoggedInFBProperty.SetValue(value); }
        }
        
        public Property<bool> IsLoggingInGooglePlayProperty
        {
            get { return _privateIsLoggingInGooglePlayProperty; }
        }

        /// <summary>
        /// This flag is on only between GooglePlayLogin and its callback, or until a logout.
        /// </summary>
        public bool IsLoggingInGooglePlay
        {
            get { return IsLoggingInGooglePlayProperty.GetValue(); }
            set { IsLoggingInGooglePlayProperty.SetValue(value); }
        }
        
        public Property<bool> IsGooglePlayAvailableProperty
        {
            get { return _privateIsGooglePlayAvailableProperty; }
        }

        /// <summary>
        /// This is true on Android or in the editor.
        /// </summary>
        public bool IsGooglePlayAvailable
        {
            get { return IsGooglePlayAvailableProperty.GetValue(); }
            set { IsGooglePlayAvailableProperty.SetValue(value); }
        }

        public Property<bool> IsLoggedInGooglePlayProperty
        {
            get { return _privateIsLoggedInGooglePlayProperty; }
        }

        /// <summary>
        /// This is taken from the Play Games controller on enable and from the login callback.
        /// </summary>
        public bool IsLoggedInGooglePlay
        {
            get { return IsLoggedInGooglePlayProperty.GetValue(); }
            set { IsLoggedInGooglePlayProperty.SetValue(value); }
        }

        public Property<bool> IsLoggingInGameCenterProperty
        {
            get { return _privateIsLoggingInGameCenterProperty; }
        }

        /// <summary>
        /// ProfileScreen only ever writes false here.
        /// </summary>
        public bool IsLoggingInGameCenter
        {
            get { return IsLoggingInGameCenterProperty.GetValue(); }
            set { IsLoggingInGameCenterProperty.SetValue(value); }
        }
        
        public Property<bool> IsGameCenterAvailableProperty
        {
            get { return _privateIsGameCenterAvailableProperty; }
        }

        /// <summary>
        /// This is true on iPhone or in the editor.
        /// </summary>
        public bool IsGameCenterAvailable
        {
            get { return IsGameCenterAvailableProperty.GetValue(); }
            set { IsGameCenterAvailableProperty.SetValue(value); }
        }

        public Property<bool> IsLoggedInGameCenterProperty
        {
            get { return _privateIsLoggedInGameCenterProperty; }
        }

        /// <summary>
        /// ProfileScreen only ever writes false here.
        /// </summary>
        public bool IsLoggedInGameCenter
        {
            get { return IsLoggedInGameCenterProperty.GetValue(); }
            set { IsLoggedInGameCenterProperty.SetValue(value); }
        }
        
        public Property<string> NameProperty
        {
            get { return _privateNameProperty; }
        }

        /// <summary>
        /// This is refreshed on enable and whenever the player name changes.
        /// </summary>
        public string Name
        {
            get { return NameProperty.GetValue(); }
            set { NameProperty.SetValue(value); }
        }
        
        public Property<int> TotalBattlesProperty
        {
            get { return _privateTotalBattles; }
        }

        /// <summary>
        /// This holds the sum of PVE and PVP battles.
        /// </summary>
        public int TotalBattles
        {
            get { return TotalBattlesProperty.GetValue(); }
            set { TotalBattlesProperty.SetValue(value); }
        }
        
        public Property<int> WinPercentProperty
        {
            get { return _privateWinPercent; }
        }

        /// <summary>
        /// This holds the rounded share of wins over all battles, or 0 when no battles have been
        /// played.
        /// </summary>
        public int WinPercent
        {
            get { return WinPercentProperty.GetValue(); }
            set { WinPercentProperty.SetValue(value); }
        }
        
        public Property<int> TotalMoneyProperty
        {
            get { return _privateTotalMoney; }
        }

        /// <summary>
        /// This is copied from the player statistics module on enable.
        /// </summary>
        public int TotalMoney
        {
            get { return TotalMoneyProperty.GetValue(); }
            set { TotalMoneyProperty.SetValue(value); }
        }
        
        public Property<int> BestWinStreakProperty
        {
            get { return _privateBestWinStreak; }
        }

        /// <summary>
        /// This holds the maximum win streak from the win statistics module.
        /// </summary>
        public int BestWinStreak
        {
            get { return BestWinStreakProperty.GetValue(); }
            set { BestWinStreakProperty.SetValue(value); }
        }
        
        public Property<string> FavoriteWeaponProperty
        {
            get { return _privateFavoriteWeapon; }
        }

        /// <summary>
        /// This holds the name of the definition whose id matches the favorite weapon id.
        /// </summary>
        public string FavoriteWeapon
        {
            get { return FavoriteWeaponProperty.GetValue(); }
            set { FavoriteWeaponProperty.SetValue(value); }
        }
        
        public Property<string> FavoriteGroupStyleProperty
        {
            get { return _privateFavoriteGroupStyle; }
        }

        /// <summary>
        /// This holds the name of the matching style group definition.
        /// </summary>
        public string FavoriteGroupStyle
        {
            get { return FavoriteGroupStyleProperty.GetValue(); }
            set { FavoriteGroupStyleProperty.SetValue(value); }
        }
        
        public Property<string> BannerIdProperty
        {
            get { return _privateBannerId; }
        }

        /// <summary>
        /// This is written from the country query on enable and from PlayerCountry when the country
        /// changes.
        /// </summary>
        public string BannerId
        {
            get { return BannerIdProperty.GetValue(); }
            set { BannerIdProperty.SetValue(value); }
        }

        /// <summary>
        /// A back-reference to the owner, which binding code can use to find bindable methods.
        /// </summary>
        public object Model { get; private set; }
    }
}
