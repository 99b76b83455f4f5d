/*
 * Animates particles from a source slot to each target slot for bonus-effect actions queued in
 * BonusEffectData. After injection it collects the UISlot components under slotScanRoot once, then
 * starts an endless coroutine that drains every queued action each frame. Each action starts one
 * particle coroutine per target, and slots are found by their position value.
 */
using System.Collections;
using Assets.Source.BonusEffectController;
using UnityEngine;

namespace Assets.Source.Menu.GameMenu
{
	public class BonusEffectView : strange.extensions.mediation.impl.View
	{
		[Inject]
		public IBonusEffectData BonusEffectData { get; set; }


		[SerializeField]
		private Transform slotScanRoot;
		[SerializeField]
		private GameObject particleSystemPrefab;






		private UISlot[] slots;




		[PostConstruct]
		public void PostConstruct()
		{
			Load();
		}

		private void Load()
		{
			// Slots are captured once here, so GetWorldPosition cannot find slots added under the
			// root later.
			slots = slotScanRoot.GetComponentsInChildren<UISlot>();
			var routine = ActionRoutine();
			StartCoroutine(routine);
		}


		private IEnumerator ActionRoutine()
		{
			// Runs for the component's lifetime; once the queue is empty it yields a frame, so
			// actions queued after the check are drawn next frame.
			while (true)
			{
				var hasAction = BonusEffectData.HasAction();
				while (hasAction)
				{
					var explodeAction = BonusEffectData.GetAction();
					ExecuteAction(explodeAction);
					hasAction = BonusEffectData.HasAction();
				}
				yield return null;
			}
		}

		private IEnumerator SendParticle(Vector3 from, Vector3 to)
		{
			// Waits 0.3 s, moves for 0.3 s, then holds 0.7 s before destroying, about 1.3 s in
			// all.
			yield return new WaitForSeconds(0.3f);

			var g = Instantiate(particleSystemPrefab, from, Quaternion.identity) as GameObject;
			float timePool = 0f;
			var lenght = 0.3f;
			while (timePool < lenght)
			{
				timePool += Time.deltaTime;
				// The fraction timePool/0.3 can pass 1 on the last frame; Lerp clamps it, so the
				// particle ends exactly at the target.
				g.transform.position = Vector3.Lerp(from, to, timePool * (1 / lenght));
				var padPoint = Quaternion.AngleAxis(-45, Vector3.up) * (to - from);
				yield return null;
			}
			yield return new WaitForSeconds(0.7f);
			Destroy(g);
		}


		private void ExecuteAction(BonusEffectAction effectAction)
		{
			var origin = GetWorldPosition(effectAction.Position);
			// Both ends get the same z, so the flight stays in one depth plane.
			origin.z = -600;
			foreach (var pos in effectAction.Targets)
			{
				var target = GetWorldPosition(pos);
				target.z = -600;
				StartCoroutine(SendParticle(origin, target));
			}
		}


		private Vector3 GetWorldPosition(Position pos)
		{
			foreach (var slot in slots)
			{
				if (slot.position == pos)
				{
					return slot.transform.position;
				}
			}
			// An unmatched position logs an error and falls back to world zero as an endpoint.
			Debug.LogError("Cant find slot");
			return Vector3.zero;
		}
	}
}
