/*
 * Generic callback invoked with a value whose type implements Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	//Taken from com.google.android.gms.common.api.ResultCallback
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R arg0);
	}
}
