/*
 * Reads a tip pattern from JSON: a match value, grid size, two cells a and b, and a flat grid of
 * ints. GetTipPattern passes them to a new TipPattern.
 */
using SimpleJSON;

public class TipPatternInfo
{ 
    public int match;
    public int rowCount;
    public int columnCount;
    public Position a,b;
    public int[,] pattern;

    public TipPatternInfo(JSONNode json)
    {
        match = json["match"].AsInt;
        rowCount = json["rowCount"].AsInt;
        columnCount = json["columnCount"].AsInt;
        LoadA(json);
        LoadB(json);
        LoadPattern(json);
    }

    private void LoadA(JSONNode json)
    {
        JSONArray array_a = json["a"].AsArray;
        // Cells are stored as [row, column] in the JSON, so the first element becomes y; [2,5]
        // gives Position(5,2).
        int y = array_a[0].AsInt;
        int x = array_a[1].AsInt;
        this.a = new Position(x,y);
    }

    private void LoadB(JSONNode json)
    {
        JSONArray array_b = json["b"].AsArray;
        int y = array_b[0].AsInt;
        int x = array_b[1].AsInt;
        this.b = new Position(x,y);
    }

    /// <summary>
    /// Needs rowCount and columnCount, which the constructor reads first. Filling is row-major:
    /// with columnCount 3, index 4 lands at [1,1]. More than rowCount*columnCount entries throws
    /// IndexOutOfRangeException, and fewer leave trailing cells at 0.
    /// </summary>
    private void LoadPattern(JSONNode json)
    {
        JSONArray array = json["pattern"].AsArray;
        this.pattern = new int[rowCount,columnCount];
        for (int i = 0; i < array.Count; i++)
        {
            int y = i / columnCount;
            int x = i % columnCount;
            pattern[y,x] = array[i].AsInt;
        }
    }

    public TipPattern GetTipPattern()
    {
        return new TipPattern(a, b, rowCount, columnCount, pattern);
    }
}
