namespace GooglePlayGames
{
	using System;

	/// <summary>
	/// Internal, so only code in the same assembly can implement or call it. The ID token arrives
	/// through idTokenCallback rather than as a return value, so callers must wait for the
	/// callback.
	/// </summary>
	internal interface TokenClient
	{
		/// <summary>
		/// Gets the email address associated with the current user.
		/// If email access is not granted this function returns null.
		/// </summary>
		/// <returns>The email.</returns>
		string GetEmail();

		/// <summary>
		/// Gets the OAuth 2.0 access token for the current user.  This
		/// function only returns an access token if the user is authenticated
		/// and permission has been granted.
		/// </summary>
		/// <returns>The access token (or null if not authenticated).</returns>
		string GetAccessToken();

		/// <summary>
		/// Gets the ID token for the current user.  Note that this property is used
		/// for server-side integration with the Auth system.  The id token must be
		/// sent to the server and verified against Google.  This will include sensitive
		/// information.  This should not be used from the client-side directly.
		/// </summary>
		/// <returns>The identifier token (or null if not authenticated)</returns>
		/// <param name="idTokenCallback">Id token callback.</param>
		void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		/// <summary>
		/// Sets the rationale for why a token is needed.  Games must be able to live
		/// without knowing what the token is for.
		/// </summary>
		/// <param name="rationale">Rationale.</param>
		void SetRationale(string rationale);
	}
}
