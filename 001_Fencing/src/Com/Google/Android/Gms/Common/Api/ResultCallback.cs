/*
 * Generic callback whose onResult receives a value of a type constrained to implement Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	// Metadata for com.google.android.gms.common.api.ResultCallback
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R arg_Result_1);
	}
}
