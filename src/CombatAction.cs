/*
 * Holds one combat step: a state, an event record, and public health, durability, delay and damage
 * figures that callers fill in after construction.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class CombatAction : IAction
{
	private CombatState state;
	private EventInfo action;

	public int playerHealth;
	public int playerDurability;

	public string enemyID;
	public int enemyHealth;
	public int enemyDurability;
	public int enemyDelay;
	public int enemyDamage;

	/// <summary>
	/// Without an event, a new empty EventInfo is made, so Action is never null here.
	/// </summary>
	public CombatAction (CombatState state)
	{
		this.state = state;
		action = new EventInfo();
	}

	public CombatAction (CombatState state, EventInfo action)
	{
		this.state = state;
		this.action = action;
	}

	public CombatState State
	{
		get { return state;}
	}

	public EventInfo Action
	{
		get { return action;}
	}
}
