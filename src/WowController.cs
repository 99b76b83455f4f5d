/*
 * Queues effect requests as WowActions for a consumer to drain in FIFO order. The Wow overloads
 * enqueue an effect ID given directly, mapped from a FieldState, or picked at random from the
 * first configured wow whose condition passes for some resource turn count. Consumers check
 * HasAction, then call GetAction and resolve the ID through GetEffectView. The queue only exists
 * after PostConstruct runs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
using strange.extensions.context.api;

public class WowAction
{
	private string effectID;

	public WowAction (string effectID)
	{
		this.effectID = effectID;
	}

	public string EffectID {
		get {
			return effectID;
		}
	}
}


public class WowModel
{
	public Queue<WowAction> actions;
	
	public WowModel ()
	{
		this.actions = new Queue<WowAction> ();
	}
}

public class WowController : IWowData, IWowCommand
{
	[Inject]
	public IEffectData EffectData { get; set; }
	[Inject]
	public IConfigData ConfigData { get; set; }
	[Inject]
	public IResourceData ResourceData { get; set; }

	private WowModel wowModel;

	public WowController ()
	{
	}

	public bool HasAction ()
	{
		return wowModel.actions.Count > 0;
	}

	public WowAction GetAction ()
	{
		// Dequeue throws on an empty queue, so check HasAction first.
		return wowModel.actions.Dequeue ();
	}

	public EffectView GetEffectView (string effectID)
	{
		return EffectData.GetEffect (effectID);
	}

	public void Wow ()
	{
		//check condition
		var wows = ConfigData.GetWows ();
		foreach (var wow in wows) {
			List <string> types = ResourceData.GetTurns ();

			foreach (string type in types) {
				int count = ResourceData.GetTurn (type);

				var condition = wow.Condition;
				var success = condition.Check (type, count);

				if (success) {
					int len = wow.Effects.Length;
					// The int overload excludes the upper bound, so for len 3 index is 0, 1 or 2.
					int index = Random.Range (0, len);
					var effect = wow.Effects [index];
					AddAction (effect);
					// Stops at the first match, so each call enqueues at most one action.
					return;
				}
			}
		}
	}

	public void Wow (string effectID)
	{
		AddAction (effectID);
	}

	public void Wow (FieldState state)
	{
		string effectID;
		switch (state) {
		case FieldState.Complete:
			effectID = "effect_finish_him";
			break;
		case FieldState.Success:
			effectID = "effect_success";
			break;
		// Failed and unlisted states enqueue nothing.
		case FieldState.Failed:
			return;
		case FieldState.EnjoyBonus:
			effectID = "effect_super_bonus";
			break;
		default:
			return;
		}
		AddAction (effectID);
	}

	public void Wow (CombatState state)
	{
	}

	[PostConstruct]
	public void PostConstruct ()
	{
		Load ();
	}

	private void Load ()
	{
		wowModel = new WowModel ();
	}

	private void AddAction (string effectID)
	{
		WowAction action = new WowAction (effectID);
		wowModel.actions.Enqueue (action);
	}
}
