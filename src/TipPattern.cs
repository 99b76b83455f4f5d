/// <summary>
/// Describes a three-piece hint shape as a grid whose positive cells mark the pieces, together with
/// the two positions a and b exposed as Start and End. Match is fixed at 3, so GetPositions, which
/// offsets each positive cell by the pivot in row-major order, expects exactly three positive
/// cells: fewer leave null entries, and more run past the array. The indexer takes the column first
/// and reads pattern[row, column].
/// </summary>
public struct TipPattern : IPattern
{
	private int match;
	private int rowCount;
	private int columnCount;
	private int[,] pattern;

    private Position a, b;

    public TipPattern(Position a, Position b, int rowCount, int columnCount, int[,] pattern)
    {
		match = 3;
        this.rowCount = rowCount;
        this.columnCount = columnCount;
        this.pattern = pattern;

        this.a = a;
        this.b = b;
    }

    public int Height
    {
        get
        {
            return rowCount;
        }
    }

    public int Width
    {
        get
        {
            return columnCount;
        }
    }

    public int this[int column, int row]
    {
        get
        {
            return pattern[row, column];
        }
    }

    public Position Start
    {
        get
        {
            return a;
        }
    }

    public Position End
    {
        get
        {
            return b;
        }
    }

	public int Match
	{
		get
		{
			return match;
		}
	}

    public Position[] GetPositions(Position pivot)
    {
        var rows = rowCount;
        var columns = columnCount;
        var positions = new Position[match];
        var n = 0;
        for (int row = 0; row < rows; row++)
        {
            for (int column = 0; column < columns; column++)
            {
                if (pattern[row, column] > 0)
                {
                    var py = pivot.y + row;
                    var px = pivot.x + column;
                    var position = new Position(px, py);
                    positions[n] = position;
                    n++;
                }
            }
        }

        return positions;
    }
}
