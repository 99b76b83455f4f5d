/*
 * Shared combat state: the current player and enemy, pending enemy IDs, queued actions, and enemy
 * views by ID. Only the three collections start non-null.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombatModel
{
	public Player player;
	public Enemy enemy;

	public Queue<string> enemyIDs;
	public Queue<CombatAction> actions;
	public Dictionary<string, EnemyView> enemies;

	public int lastPlayerTotalDamage;
	public int lastPlayerTotalDurability;

	public CombatModel()
	{
		actions = new Queue<CombatAction> ();
		enemyIDs = new Queue<string>();
		enemies = new Dictionary<string, EnemyView>();
	}
}
