/*
 * Read-only boost entry copied from one JSON element. ConfigController keys these by ID, so the ID
 * read here decides which entry GetBoost returns.
 */
using SimpleJSON;

public class BoostInfo
{
	private string id;
	private string title;
	private string description;
	private string mask;
	private string icon;
	private int money;
	private int vimers;
	private int value;
	
	public BoostInfo(JSONNode json)
	{
		id = json["id"].Value;
		title = json["title"].Value;
		description = json["description"].Value;
		// Icon is read before mask, although the fields are declared in the other order; each read
		// is independent, so the order has no effect.
		icon = json["icon"].Value;
		mask = json["mask"].Value;
		money = json["money"].AsInt;
		vimers = json["vimers"].AsInt;
		value = json["value"].AsInt;
	}
	
	public string ID
	{
		get { return id; }
	}
	public string Title
	{
		get { return title; }
	}
	public string Description
	{
		get { return description; }
	}
	public string Mask
	{
		get { return mask; }
	}
	public string Icon
	{
		get { return icon; }
	}
	public int Money
	{
		get { return money; }
	}
	public int Vimers
	{
		get { return vimers; }
	}
	public int Value
	{
		get { return value; }
	}
}
