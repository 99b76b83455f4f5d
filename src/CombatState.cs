 /// <summary>
 /// Declares thirteen values with default integers 0 (CreatePlayer) through 12 (PlayerSuper).
 /// </summary>
 public enum CombatState
 {
 	CreatePlayer,
 	PlayerHealth,
 	PlayerDurability,
 	PlayerAttack,
 	PlayerDamage,
 	PlayerDead,
 	CreateEnemy,
 	EnemyAttack,
 	EnemyDamage,
 	EnemyDelay,
 	EnemyDead,
 	Stable,
 	PlayerSuper
 }
