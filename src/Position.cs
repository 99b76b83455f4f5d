/*
 * Holds a board coordinate, with x as the column and y as the row; y grows downward, since up is
 * (0, -1). It provides the four direction constants, a rounded-up straight-line distance, the
 * in-board neighbours of a cell, and arithmetic and coordinate comparison operators.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Position
{
    public int x;
    public int y;

    public Position()
    {
        y = 0;
        x = 0;
    }

    public Position(Position position)
    {
        y = position.y;
        x = position.x;
    }

    public Position(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public static Position up
    {
        get
        {
            return new Position(0, -1);
        }
    }

    public static Position down
    {
        get
        {
            return new Position(0, 1);
        }
    }

    public static Position left
    {
        get
        {
            return new Position(-1, 0);
        }
    }

    public static Position right
    {
        get
        {
            return new Position(1, 0);
        }
    }

    public static Position zero
    {
        get
        {
            return new Position(0, 0);
        }
    }

    /// <summary>
    /// Rounds the Euclidean length up. For example, (0,0) to (1,1) measures 1.41 and returns 2,
    /// while (0,0) to (3,4) returns 5.
    /// </summary>
    public static int Distance(Position a, Position b)
    {
        var dy = b.y - a.y;
        var dx = b.x - a.x;
        var magnitude = Mathf.Sqrt((dy * dy) + (dx * dx));
        return Mathf.CeilToInt(magnitude);       
    }

    /// <summary>
    /// The order is below, left, right, above.
    /// </summary>
    public Position[] GetNeighbours()
    {
        return new Position[]{
            new Position(x, y+1),
            new Position(x-1, y),
            new Position(x+1,y),
            new Position(x, y-1),
        };
    }

    /// <summary>
    /// Keeps only the neighbours inside a board of rowCount rows and columnCount columns. For (0,0)
    /// on a 3 by 3 board, that is (0,1) and (1,0).
    /// </summary>
    public Position[] GetFront(int rowCount, int columnCount)
    {
        var positions = new List<Position>();
        var neighbours = GetNeighbours();
        foreach(var position in neighbours)
        {
            var inBoardY = position.y >= 0 && position.y < rowCount;
            var inBoardX = position.x >= 0 && position.x < columnCount;
            if(inBoardY && inBoardX)
            {
                positions.Add(position);
            }
        }

        return positions.ToArray();
    }

    /// <summary>
    /// Equals and GetHashCode defer to object, so Equals and hashed collections match Positions by
    /// instance, while == compares coordinates.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        // Prints the row first: Position(2, 5) appears as (5;2).
        return string.Format("({0};{1})", y, x);
    }

    //Operator
    public static Position operator -(Position a, Position b)
    {
        var y = a.y - b.y;
        var x = a.x - b.x;
        return new Position(x, y);
    }

    public static Position operator +(Position a, Position b)
    {
        var y = a.y + b.y;
        var x = a.x + b.x;
        return new Position(x, y);
    }

    //Logic
    public static bool operator ==(Position a, Position b)
    {
        var yb = a.y == b.y;
        var xb = a.x == b.x;
        return yb && xb;
    }

    /// <summary>
    /// True when either coordinate differs, the exact negation of ==.
    /// </summary>
    public static bool operator !=(Position a, Position b)
    {
        var yb = a.y != b.y;
        var xb = !(a.x == b.x);
        return yb || xb;
    }
}
