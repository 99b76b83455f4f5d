/*
 * Applies the music settings to a looping AudioSource assigned in the inspector. After injection
 * it copies the saved mute and volume, then follows the music events: volume and mute changes are
 * read back from MusicData, and a play event swaps the clip and starts it.
 */
using UnityEngine;

using strange.extensions.mediation.impl;


public class MusicManager : View
{
	[SerializeField]
	private AudioSource source;

	[Inject]
	public IMusicData MusicData { get; set; }

	[Inject]
	public IMusicListener MusicListener { get; set; }
	
	
	[PostConstruct]
	public void PostConstruct()
	{
		this.Load();
		this.SetSource();
		this.Listen();
	}
	
	private void Load()
	{
		var mute = MusicData.GetMute();
		var volume = MusicData.GetVolume();
		
		this.SetMute(mute);
		this.SetVolume(volume);
	}
	
	private void SetSource()
	{
		source.loop = true;
	}

	private void Listen()
	{
		MusicListener.onPlay += this.OnPlayMusic;
		MusicListener.onVolume += this.OnVolumeMusic;
		MusicListener.onMute += this.OnMuteMusic;
	}
	
	private void OnPlayMusic()
	{
		var source = this.GetSource();
		var clip = MusicData.GetMusic();
		
		// Keeps the current track running instead of restarting it when the requested clip is
		// already loaded.
		var same = source.clip == clip;
		if (same) {
			return;
		}
		
		source.clip = clip;
		source.Play();
	}
	
	private void OnVolumeMusic()
	{
		var volume = MusicData.GetVolume();		
		this.SetVolume(volume);
	}
	
	private void OnMuteMusic()
	{
		var mute = MusicData.GetMute();		
		this.SetMute(mute);
	}
	
	private AudioSource GetSource()
	{
		return source;
	}
	
	private void SetMute(bool value)
	{
		source.mute = value;
	}
	
	private void SetVolume(float value)
	{
		source.volume = value;
	}
}
