/*
 * Describes a match shape as a grid whose positive cells mark the pieces, with Match giving how
 * many pieces it holds. GetPositions lays the shape onto the board from a pivot, and GetDirection
 * classes it as vertical or horizontal by its proportions.
 */
using System;

public struct MatchPattern : IPattern
{
	private int match;
	private int width;
	private int height;
	private int[,] pattern;

    private Position center;

    public MatchPattern(Position center, int match, int rowCount, int columnCount, int[,] pattern)
    {
		this.center = center;
		this.match = match;
        this.height = rowCount;
        this.width = columnCount;
        this.pattern = pattern;
    }

	public int Match
	{
		get
		{
			return match;
		}
	}

    public int Height
    {
        get
        {
            return height;
        }
    }

    public int Width
    {
        get
        {
            return width;
        }
    }

    /// <summary>
    /// Takes the column first: this[x, y] reads pattern[y, x].
    /// </summary>
    public int this[int x, int y]
    {
        get
        {
            return pattern[y, x];
        }
    }

    public Position Center
    {
        get
        {
            return center;
        }
    }

    /// <summary>
    /// Walks the grid row by row and offsets each positive cell by pivot. A cell at row 1, column 2
    /// with pivot (3, 4) becomes x 5, y 5. Exactly Match positive cells are expected: fewer leave
    /// null entries at the end, and more run past the array.
    /// </summary>
    public Position[] GetPositions(Position pivot)
    {
        var rows = this.height;
        var columns = this.width;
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

    public string GetDirection()
    {
        if (Width < Height)
        {
            return "v";
        }

        else if (Width > Height)
        {
            return "h";
        }

        else
        {
            // Square patterns pick a direction at random; Range(0, 2) on ints yields 0 or 1.
            var random = UnityEngine.Random.Range(0, 2);
            return random == 0 ? "v" : "h";
        }
    }
}
