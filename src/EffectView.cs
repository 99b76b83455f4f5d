/*
 * Sets up a one-shot visual effect when it is created. It can play its "effect" clip at a set
 * speed, play a sound by ID, and destroy itself once the animation stops or after a fixed delay.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections;

[RequireComponent(typeof(Animation))]
public class EffectView : View {
	[SerializeField] private float speed;
	[SerializeField] private bool destroy;
	[SerializeField] private bool animated;
	[SerializeField] private float destroyDelay;
	[SerializeField] private bool hasSound;
	[SerializeField] private string soundID;

	private new Animation animation;

	[Inject] public ISoundCommand SoundCommand { get; set; }

	[PostConstruct]
	public void Init () {
		if( animated ) {
			animation = GetComponent<Animation>();
			animation["effect"].speed = speed;
		}

		if( destroy ) {
			IEnumerator enumerator = DestroyRoutine();
			StartCoroutine(enumerator);
		}

		if( hasSound ) {
			SoundCommand.Play(soundID);
		}
	}

	private IEnumerator DestroyRoutine () {
		if( animated ) {
			// With animated set, destruction waits until the Animation stops playing; otherwise it
			// waits destroyDelay seconds.
			while (animation.isPlaying) {
				yield return null;
			}
		} else {
			yield return new WaitForSeconds(destroyDelay);
		}

		Destroy(gameObject);
	}
}
