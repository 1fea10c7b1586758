/*
 * Holds one leaderboard row: name, country, place, points and a flag for the current player. Each
 * value is kept in a private readonly Property<T> and exposed both as that holder and as a plain
 * value read and written through GetValue and SetValue.
 */
using UiData;

namespace Fencing
{
    /// <summary>
    /// Instances are the items of LeaderboardContext.TopPlayers. Its field types match the player's
    /// own fields there.
    /// </summary>
    public class LeaderboardPlayerContext : Context
    {
        private readonly Property<string> _privatePlayerName = new Property<string>();
        private readonly Property<string> _privateCountry = new Property<string>();
        private readonly Property<int> _privatePlaceIndexProperty = new Property<int>();
        private readonly Property<long> _privateLeaderboardPoints = new Property<long>();
        private readonly Property<bool> _privateIsCurrentPlayer = new Property<bool>();

        public Property<string> PlayerNameProperty
        {
            get { return _privatePlayerName; }
        }

        public string PlayerName
        {
            get { return PlayerNameProperty.GetValue(); }
            set { PlayerNameProperty.SetValue(value); }
        }
        
        public Property<string> CountryProperty
        {
            get { return _privateCountry; }
        }

        public string Country
        {
            get { return CountryProperty.GetValue(); }
            set { CountryProperty.SetValue(value); }
        }

        public Property<int> PlaceIndexProperty
        {
            get { return _privatePlaceIndexProperty; }
        }

        public int PlaceIndex
        {
            get { return PlaceIndexProperty.GetValue(); }
            set { PlaceIndexProperty.SetValue(value); }
        }

        public Property<long> LeaderboardPointsProperty
        {
            get { return _privateLeaderboardPoints; }
        }

        public long LeaderboardPoints
        {
            get { return LeaderboardPointsProperty.GetValue(); }
            set { LeaderboardPointsProperty.SetValue(value); }
        }

        public Property<bool> IsCurrentPlayerProperty
        {
            get { return _privateIsCurrentPlayer; }
        }

        /// <summary>
        /// Each row has its own holder, so setting this flag on one row does not clear it on any
        /// other row; whatever fills the list has to manage that.
        /// </summary>
        public bool IsCurrentPlayer
        {
            get { return IsCurrentPlayerProperty.GetValue(); }
            set { IsCurrentPlayerProperty.SetValue(value); }
        }
    }
}
