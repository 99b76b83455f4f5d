/*
 * Plays a set sound ID through the sound command when pointer events match the trigger flags, and
 * cuts duplicate triggers down to one in the editor.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

public class SoundTrigger : View, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
	[SerializeField]
	private SoundTriggerType trigger;

	[SerializeField]
	private string soundID;

	[Inject]
	public ISoundCommand SoundCommand { get; set; }

	public void OnPointerClick(PointerEventData eventData) {
		// OnPointerClick is 0, so it cannot be masked: a click plays only when no other trigger is set.
		SoundTriggerType type = trigger;
		if (type == SoundTriggerType.OnPointerClick) {
			PlaySound();
		}
	}

	public void OnPointerDown(PointerEventData eventData) {
		// Masks out a single flag, so a trigger set to both down and up plays on each.
		SoundTriggerType type = trigger & SoundTriggerType.OnPointerDown;
		if (type == SoundTriggerType.OnPointerDown) {
			PlaySound();
		}
	}

	public void OnPointerUp(PointerEventData eventData) {
		SoundTriggerType type = trigger & SoundTriggerType.OnPointerUp;
		if (type == SoundTriggerType.OnPointerUp) {
			PlaySound();
		}
	}

	public void PlaySound() {
		SoundCommand.Play(soundID);
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor.
	/// </summary>
	public void Reset() {
		CheckDublicate();
	}

	/// <summary>
	/// A single trigger gets the default click sound; with more, the last copies the first one's
	/// settings and the rest are destroyed, so three triggers leave only the third, holding the
	/// first's values.
	/// </summary>
	private void CheckDublicate() {
		SoundTrigger[] triggers = gameObject.GetComponents<SoundTrigger>();

		if (triggers.Length == 1) {
			triggers[0].soundID = "sound_display";
			triggers[0].trigger = SoundTriggerType.OnPointerClick;
		} else {
			int lastIndex = triggers.Length - 1;
			triggers[lastIndex].soundID = triggers[0].soundID;
			triggers[lastIndex].trigger = triggers[0].trigger;

			for (int i = 0; i < lastIndex; i++) {
				DestroyImmediate(triggers[i]);
			}
		}

		// Overrides only this component's ID.
		if (gameObject.name.Contains("Close")) {
			soundID = "sound_close";
		}
	}
}
