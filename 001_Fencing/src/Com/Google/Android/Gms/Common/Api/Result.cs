namespace Com.Google.Android.Gms.Common.Api
{
	// Metadata for com.google.android.gms.common.api.Result
	public interface Result
	{
		/// <summary>
		/// Every result carries a Status, so callers can check whether it succeeded before reading
		/// the result data.
		/// </summary>
		Status getStatus();
	}
}
