namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// How to select to load the leader board.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Values start at 1, so a default of 0 is not a valid start.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2
    }
}
