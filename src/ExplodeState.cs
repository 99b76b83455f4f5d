 /// <summary>
 /// Declares seven values with default integers 0 (HLine) through 6 (Arc).
 /// </summary>
 public enum ExplodeState
 {
 	HLine,
 	VLine,
 	Rect,
 	Cross,
 	Bonus,
 	Remove,
 	Arc
 }
