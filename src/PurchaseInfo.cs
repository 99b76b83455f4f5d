/// <summary>
/// Reads one purchasable bundle from JSON: display strings, separate store IDs for iOS and Android,
/// and four item amounts from a nested items object.
/// </summary>
public class PurchaseInfo
{
	private string id;
	private string title;
	private string alertTitle;
	private string icon;
	private string iosId;
	private string androidId;

	private int fuel;
	private int chests;
	private int money;
	private int vimers;

	public PurchaseInfo (SimpleJSON.JSONNode json)
	{
		id = json ["id"].Value;
		title = json ["title"].Value;
		alertTitle = json ["alertTitle"].Value;
		icon = json ["icon"].Value;
		// Both platform product IDs are kept side by side; choosing between them is left to the
		// caller.
		iosId = json ["iosId"].Value;
		androidId = json ["androidId"].Value;

		// The amounts live under the items sub-object rather than at the top level, and the JSON
		// key chest fills the chests field.
		fuel = json ["items"]["fuel"].AsInt;
		chests = json ["items"]["chest"].AsInt;
		money = json ["items"]["money"].AsInt;
		vimers = json ["items"]["vimers"].AsInt;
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

	public string AlertTitle 
	{
		get 
		{
			return alertTitle;
		}
	}

	public string Icon 
	{
		get 
		{
			return icon;
		}
	}

	public string IOSID 
	{
		get 
		{
			return iosId;
		}
	}

	public string AndroidID 
	{
		get 
		{
			return androidId;
		}
	}

	public int Fuel 
	{
		get 
		{
			return fuel;
		}
	}

	public int Chests 
	{
		get 
		{
			return chests;
		}
	}

	public int Money 
	{
		get 
		{
			return money;
		}
	}

	public int Vimers 
	{
		get 
		{
			return vimers;
		}
	}
}
