/// <summary>
/// Copies three public strings from JSON; the fields stay writable after construction.
/// </summary>
public class Objective
{
	public string file;
	public string description;
	public string icon;

	public Objective (SimpleJSON.JSONNode json)
	{
		file = json["file"].Value;
		description = json["description"].Value;
		icon = json["icon"].Value;

		LoadCondition (json);
	}

	private void LoadCondition (SimpleJSON.JSONNode json)
	{
	}
}
