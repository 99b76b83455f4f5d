/*
 * Holds four ID strings, for weapon, helmet, armor and transport, read from the "equipment" node.
 * ConfigController builds one instance and returns it from GetEquipment.
 */
using SimpleJSON;

public class EquipmentInfo
{
	private string weapon;
	private string helmet;
	private string armor;
	private string transport;

	public EquipmentInfo(JSONNode json)
	{
		weapon = json["weapon"].Value;
		helmet = json["helmet"].Value;
		armor = json["armor"].Value;
		transport = json["transport"].Value;
	}

	public string Weapon
	{
		get { return weapon; }
	}

	public string Helmet
	{
		get { return helmet; }
	}

	public string Armor
	{
		get { return armor; }
	}

	public string Transport
	{
		get { return transport; }
	}
}
