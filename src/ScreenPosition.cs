/*
 * Nine anchors numbered row by row, where the value divided by 3 gives the row and the remainder
 * gives the column.
 */
using UnityEngine;

public enum ScreenPosition : int
{
	UpperLeft = 0,
	UpperMiddle = 1,
	UpperRight = 2,
	Left = 3,
	Middle = 4,
	Right = 5,
	LowerLeft = 6,
	LowerMiddle = 7,
	LowerRight = 8
}
