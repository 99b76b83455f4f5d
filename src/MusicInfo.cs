/// <summary>
/// Reads one music entry from JSON: an ID, a path, and two location strings taken from the
/// snake_case keys location_map and location_battle.
/// </summary>
public class MusicInfo
{
	private string id;
	private string path;
	private string locationMap;
	private string locationBattle;

	public MusicInfo (SimpleJSON.JSONNode json)
	{
		id = json["id"].Value;
		path = json["path"].Value;
		locationMap = json["location_map"].Value;
		locationBattle = json["location_battle"].Value;
	}

	public string ID
	{
		get 
		{
			return id;
		}
	}

	public string Path
	{
		get 
		{
			return path;
		}
	}

	public string LocationMap
	{
		get 
		{
			return locationMap;
		}
	}

	public string LocationBattle
	{
		get 
		{
			return locationBattle;
		}
	}
}
