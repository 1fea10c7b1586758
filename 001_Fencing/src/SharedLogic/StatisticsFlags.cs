namespace PestelLib.SharedLogic
{
    /// <summary>One-time statistics events; the profile keeps the ones that happened (CommandSetStatisticFlag).</summary>
    public enum StatisticsFlags
    {
        STATISTIC_FLAG_FIRST_FIGHT_WIN = 1,
        STATISTIC_FLAG_FIRST_CHAMPIONSHIP_WIN = 2,
        STATISTIC_FLAG_FIRST_MONEY_EARNED = 3,
    }
}
