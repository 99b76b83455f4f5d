/*
 * Pairs an effect ID with a path string read from JSON; ConfigController keys these by ID.
 */
using SimpleJSON;

public class EffectInfo
{
	private string id;
	private string path;

	public EffectInfo(JSONNode json)
	{
		id = json["id"].Value;
		path = json["path"].Value;
	}

	public string ID
	{
		get { return id; }
	}
	
	public string Path
	{
		get { return path; }
	}
}
