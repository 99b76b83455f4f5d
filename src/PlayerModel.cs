/*
 * Serializable record of the player's currencies, progress and combat stats, stored as plain
 * integers.
 */
using System;


[Serializable]
public class PlayerModel
{
	public int money;
	
	public int vimers;
	
	public int fuel;
	
	public int exp;
	
	public int skull;
	
	public int level;
	
	public int health;
	
	public int armor;
	
	public int durability;
	
	public int damage;
	
	public int penetration;
}
