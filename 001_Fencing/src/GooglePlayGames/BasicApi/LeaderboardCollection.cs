namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The collection to load the leader board from.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Values start at 1, so a default of 0 names no collection.
        /// </summary>
        Public = 1,
        Social = 2
    }
}
