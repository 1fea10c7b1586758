/*
 * Interface with a single call, loadPlayerStats, which takes a GoogleApiClient and a bool and
 * returns a PendingResult of the player-stats result object.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	// Metadata for com.google.android.gms.games.stats.Stats
	public interface Stats
	{
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
