namespace Com.Google.Android.Gms.Common.Api
{
	//Taken from com.google.android.gms.common.api.Result
	public interface Result
	{
		/// <summary>
		/// The lower-case method names follow the Java interface named above.
		/// </summary>
		Status getStatus();
	}
}
