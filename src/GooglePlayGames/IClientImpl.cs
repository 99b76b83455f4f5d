/*
 * A progress-report delegate, and an internal factory for token clients and platform
 * configuration.
 */
using System;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

	internal interface IClientImpl
	{
		TokenClient CreateTokenClient(bool reset);

		PlatformConfiguration CreatePlatformConfiguration();
	}
}
