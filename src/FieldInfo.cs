/*
 * Board size read from JSON: Height returns rowCount and Width returns columnCount, so rows
 * correspond to height.
 */
using SimpleJSON;

public class FieldInfo
{
	private int rowCount;
	private int columnCount;

	public FieldInfo(JSONNode json)
	{
		rowCount = json["rowCount"].AsInt;
		columnCount = json["columnCount"].AsInt;
	}

	public int Height
	{
		get { return rowCount; }
	}

	public int Width
	{
		get { return columnCount; }
	}
}
