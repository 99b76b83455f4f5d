/*
 * Turns queued explode actions into effect instances placed over board slots. A coroutine drains
 * every action in ExplodeData each frame with no pause between them. For each one it instantiates
 * the effect prefab for the action's ID under explodeContainer, at the position of the matching
 * slot. Slots sit in a flat array indexed row by row using ExplodeData's width.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;

public class ExplodeView : View {
	[SerializeField] private UISlot[] slots;
	[SerializeField] private Transform explodeContainer;

	[Inject] public IExplodeData ExplodeData { get; set; }

	[PostConstruct]
	public void PostConstruct () {
		Load();
	}

	private void Load () {
		IEnumerator enumerator = ActionRoutine();
		StartCoroutine(enumerator);
	}

	private IEnumerator ActionRoutine () {
		while (true) {	
			bool hasAction = ExplodeData.HasAction();
			while (hasAction)  {
				ExplodeAction explodeAction = ExplodeData.GetAction();
				ExecuteAction(explodeAction);

				hasAction = ExplodeData.HasAction();
			}

			yield return null;
		}
	}

	private void ExecuteAction (ExplodeAction explodeAction) {
		string id = explodeAction.EffectID;
		Position position = explodeAction.Position;
		Vector3 slotPosition = GetSlotPosition(position);

		EffectView effectViewOrigin = ExplodeData.GetEffectView(id);
		EffectView effectView = Instantiate(effectViewOrigin);

		effectView.transform.SetParent(explodeContainer, false);
		effectView.transform.position = slotPosition;

		Vector3 localPosition = effectView.transform.localPosition;
		// Keeps the slot's world x and y but zeroes the local z, so effects lie in the container's
		// plane.
		localPosition.z = 0;
		effectView.transform.localPosition = localPosition;
	}

	private UISlot GetSlot (Position position) {
		int width = ExplodeData.GetWidth();
		// Row-major index: with width 7, position (2,3) gives 3*7+2 = 23.
		int index = position.y * width + position.x;
		return slots[index];
	}

	private Vector3 GetSlotPosition (Position position) {
		UISlot slot = GetSlot(position);
		return slot.transform.position;
	}
}
