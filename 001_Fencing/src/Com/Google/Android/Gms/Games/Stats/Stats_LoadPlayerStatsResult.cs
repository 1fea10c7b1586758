/*
 * Result type that adds getPlayerStats to the getStatus it inherits from Result.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	// Metadata for com.google.android.gms.games.stats.Stats_LoadPlayerStatsResult
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		PlayerStats getPlayerStats();
	}
}
