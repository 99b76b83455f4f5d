/*
 * Selects whether a click, a press or a release triggers the sound.
 */
using UnityEngine;

public enum SoundTriggerType : int
{
	OnPointerClick = 0,
	OnPointerDown = 1,
	OnPointerUp = 2
}
