/*
 * Exposes build and app parameters from a ScriptableObject asset through static properties,
 * creating the wrapper lazily on the first property read and reusing it afterwards.
 */
using Assets.Source.ScriptableObjectWrapper;


public static class ParametersController
{
	private static ScriptableObjectWrapper<ParametersScriptableData> data;
	
	public static int BuildVersion {
		get {
			LoadResources();
			return data.Data.BuildVersion;
		}
	}
	
	public static string BundleID {
		get {
			LoadResources();
			return data.Data.BundleID;
		}		
	}
	
	public static string AdroidAppID {
		get {
			LoadResources();
			return data.Data.AndroidAppID;
		}		
	}
	
	public static string IosAppID {
		get {
			LoadResources();
			return data.Data.IosAppID;
		}		
	}

	public static string ConfigServerAddress {
		get {
			LoadResources();
			return data.Data.ConfigServerAddress;
		}
	}

	public static bool DevelopBuild
	{
		get {
			LoadResources();
			return data.Data.DevelopBuild;
		}	
	}
	
	/// <summary>
	/// Creates the wrapper only once; each property calls this first, so none of them reads a
	/// missing wrapper.
	/// </summary>
	public static void LoadResources()
	{
		if (data == null) {			
			data = new ScriptableObjectWrapper<ParametersScriptableData>();			
		}
	}	
}
