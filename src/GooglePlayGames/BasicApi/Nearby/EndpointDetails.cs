/*
 * Nearby initialization status codes, and a listener told about found endpoints with their details
 * and about lost endpoints by id only.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
	public enum InitializationStatus
	{
		Success = 0,
		VersionUpdateRequired = 1,
		InternalError = 2
	}
}


namespace GooglePlayGames.BasicApi.Nearby
{
	public interface IDiscoveryListener
	{
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		void OnEndpointLost(string lostEndpointId);

	}
}
