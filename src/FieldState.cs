 /// <summary>
 /// Declares twenty-seven values, 0 (Generate) through 26 (BonusTime); inserting or reordering
 /// members shifts later integers.
 /// </summary>
 public enum FieldState
 {
 	Generate,
 	Tip,
 	Swap,
 	Pingpong,
 	Match,
 	Compress,
 	Shift,
 	Spawn,
 	Special,
 	Pass,
 	Bonus,
 	SuperBonus,
 	EnjoyBonus,
 	Fire,
 	Shuffle,
 	Stable,
 	Complete,
 	Success,
 	Failed,
 	Destruct,
 	Explode,
 	HExplode,
 	VExplode,
 	Create,
 	Remove,
 	Collect,
 	BonusTime
 }
