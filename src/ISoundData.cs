/*
 * Reads the volume, mute state, current sound ID, and audio clips, the current one or one chosen
 * by ID.
 */
using UnityEngine;

public interface ISoundData
{
	float GetVolume ();
	bool GetMute ();
	string GetSoundID ();
	AudioClip GetSound ();
	AudioClip GetSound (string soundID);
}
