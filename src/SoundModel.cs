/*
 * Stores the saved sound settings, with volume starting at full, and a runtime table of clip
 * variants for each sound ID.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundModel {
	public string soundID;
	public float volume;
	public bool mute;

	public SoundModel() {
		volume = 1f;
	}
}

public class SoundRegistry {
	public System.Collections.Generic.Dictionary<string, AudioClip[]> sounds;

	public SoundRegistry() {
		sounds = new System.Collections.Generic.Dictionary<string, AudioClip[]>();
	}
}
