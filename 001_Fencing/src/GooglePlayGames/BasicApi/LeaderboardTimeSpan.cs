namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The time span of the leader board.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Values start at 1, so 0 names no time span.
        /// </summary>
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
