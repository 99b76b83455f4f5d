/*
 * Applies the saved mute and volume to a pool of AudioSources and plays a clip whenever onPlay is
 * raised, updating the sources again when volume or mute change.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class SoundManager : View {
	[SerializeField]
	private AudioSource[] sources;

	[Inject]
	public ISoundData SoundData { get; set; }

	[Inject]
	public ISoundListener SoundListener { get; set; }

	/// <summary>
	/// Settings are applied before subscribing, so the sources start in the saved state.
	/// </summary>
	[PostConstruct]
	public void PostConstruct() {
		Load();
		Listen();
	}

	private void Load() {
		bool mute = SoundData.GetMute();
		float volume = SoundData.GetVolume();

		SetMute(mute);
		SetVolume(volume);
	}

	private void Listen() {
		SoundListener.onPlay += OnPlaySound;
		SoundListener.onVolume += OnVolumeSound;
		SoundListener.onMute += OnMuteSound;
	}

	private void OnPlaySound() {
		AudioSource source = GetSource();
		AudioClip clip = SoundData.GetSound();
		source.PlayOneShot(clip);
	}

	private void OnVolumeSound() {
		float volume = SoundData.GetVolume();
		SetVolume(volume);
	}

	private void OnMuteSound() {
		bool mute = SoundData.GetMute();
		SetMute(mute);
	}

	/// <summary>
	/// Prefers an idle source; when all are busy the first is reused, and PlayOneShot layers the
	/// clip over what it already plays.
	/// </summary>
	private AudioSource GetSource() {
		foreach (AudioSource source in sources) {
			if (!source.isPlaying) {
				return source;
			}
		}
		return sources[0];
	}

	private void SetMute(bool value) {
		foreach (AudioSource source in sources) {
			source.mute = value;
		}
	}

	private void SetVolume(float value) {
		foreach (AudioSource source in sources) {
			source.volume = value;
		}
	}
}
