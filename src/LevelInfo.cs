/// <summary>
/// Reads one level row from a SimpleJSON node: the level number, a minimum and a maximum skull
/// value, and money and vimers amounts, all integers fixed at construction.
/// </summary>
public class LevelInfo
{
	private int level;
	private int	minSkull;
	private int	maxSkull;
	private int	money;
	private int	vimers;

	public LevelInfo (SimpleJSON.JSONNode json)
	{
		level = json["level"].AsInt;
		minSkull = json["minSkull"].AsInt;
		maxSkull = json["maxSkull"].AsInt;
		money = json["money"].AsInt;
		vimers = json["vimers"].AsInt;
	}

	public int Level 
	{
		get
		{
			return level;
		}
	}

	public int MinSkull
	{
		get 
		{
			return minSkull;
		}
	}

	public int MaxSkull 
	{
		get 
		{
			return maxSkull;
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
