/// <summary>
/// Reads a match pattern from JSON into a grid and a center cell; GetMatchPattern hands them to a
/// new MatchPattern.
/// </summary>
public class MatchPatternInfo
{
    public int match;
	public int rowCount;
    public int columnCount;
	public Position center;
	public int[,] pattern;
	
	public MatchPatternInfo (SimpleJSON.JSONNode json)
    {
		match = json["match"].AsInt;
		rowCount = json["rowCount"].AsInt;
        columnCount = json["columnCount"].AsInt;

        LoadCenter(json);
        LoadPattern(json);
    }

    private void LoadCenter(SimpleJSON.JSONNode json)
    {
        SimpleJSON.JSONArray jsnCenter = json["center"].AsArray;

		// The JSON center is ordered [row, column], while Position takes the column first, so [1,
		// 2] becomes Position(2, 1).
		int row = jsnCenter [0].AsInt;
		int column = jsnCenter [1].AsInt;

		center = new Position (column, row);
    }

    private void LoadPattern(SimpleJSON.JSONNode json)
    {
		SimpleJSON.JSONArray jsnPattern = json["pattern"].AsArray;

		pattern = new int [rowCount, columnCount];

        for (int i = 0; i < jsnPattern.Count; i++)
        {
            // The flat array fills the grid row by row: with columnCount 3, entry 4 lands at row
            // 1, column 1.
            int row = i / columnCount;
            int column = i % columnCount;

			pattern [row, column] = jsnPattern [i].AsInt;
        }
    }

	public MatchPattern GetMatchPattern ()
	{
		return new MatchPattern (center,  match, rowCount, columnCount, pattern);
	}
}
