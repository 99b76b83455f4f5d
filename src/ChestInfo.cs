/*
 * Immutable chest entry whose five readonly fields are set once from JSON. ConfigController keeps
 * chests in an array in file order rather than in a dictionary, so entries with duplicate IDs are
 * all kept.
 */
using SimpleJSON;

public class ChestInfo
{
	private readonly string id;
	private readonly int count;
	private readonly int frequency;
	private readonly string title;
	private readonly string icon;
	
	public ChestInfo(JSONNode json)
	{
		id = json["id"].Value;
		count = json["count"].AsInt;
		frequency = json["frequency"].AsInt;
		title = json["title"].Value;
		icon = json["icon"].Value;
	}
	
	public string ID
	{
		get { return id; }
	}
	public int Count
	{
		get { return count; }
	}
	public int Frequency
	{
		get { return frequency; }
	}
	public string Title
	{
		get { return title; }
	}
	public string Icon
	{
		get { return icon; }
	}
}
