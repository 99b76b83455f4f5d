/// <summary>
/// Reads one location entry from a SimpleJSON node into read-only strings and two skull integers,
/// all copied in the constructor.
/// </summary>
public class LocationInfo
{
	private string id;
	private string title;
	private string map;
	private int totalSkull;
	private int requireSkull;
	private string unlockIcon;
	private string lockIcon;
	private string dialog;
	private string background;

	public LocationInfo (SimpleJSON.JSONNode json)
	{
		id = json["id"].Value;
		title = json["title"].Value;
		map = json["map"].Value;
		// totalSkull and requireSkull are stored independently; nothing here checks that one does
		// not exceed the other.
		totalSkull = json["totalSkull"].AsInt;
		requireSkull = json["requireSkull"].AsInt;
		unlockIcon = json["unlockIcon"].Value;
		lockIcon = json["lockIcon"].Value;
		dialog = json["dialog"].Value;
		background = json["background"].Value;
	}

	public string ID
	{
		get 
		{
			return id;
		}
	}
		
	public string Title
	{
		get 
		{
			return title;
		}
	}

	public string Map
	{
		get 
		{
			return map;
		}
	}

	public int TotalSkull
	{
		get 
		{
			return totalSkull;
		}
	}

	public int RequireSkull
	{
		get 
		{
			return requireSkull;
		}
	}

	/// <summary>
	/// EnableIcon returns the value read from the unlockIcon key, and DisableIcon returns the value
	/// from lockIcon; the public names differ from the JSON keys.
	/// </summary>
	public string EnableIcon 
	{
		get 
		{
			return unlockIcon;
		}
	}

	public string DisableIcon 
	{
		get 
		{
			return lockIcon;
		}
	}

	public string Dialog 
	{
		get 
		{
			return dialog;
		}
	}

	public string Background 
	{
		get 
		{
			return background;
		}
	}
}
