using UnityEngine;


/// <summary>
/// Build parameters read through ParametersController; BuildVersion here is an int, while
/// ConfigRequest sends a float.
/// </summary>
public class ParametersScriptableData : ScriptableObject
{
	public int BuildVersion;
	
	public string BundleID;
	
	public string AndroidAppID;
	
	public string IosAppID;

	public bool DevelopBuild;

	/// <summary>
	/// The host name of the config server that RemoteDataProvider connects to.
	/// </summary>
	public string ConfigServerAddress;
}
