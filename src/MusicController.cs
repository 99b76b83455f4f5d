/*
 * Persists music settings, keeps a registry of audio clips and chooses the track for the current
 * screen. MusicModel holds the saved volume and mute flag plus the current track ID, and
 * MusicRegistry maps track IDs to clips loaded from Resources paths listed in the configuration.
 * Menu display and game start events decide which track to play, and each change is announced by
 * an event that a view can apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using strange.extensions.injector.api;
using UnityEngine;


[Serializable]
public class MusicModel
{
	public string musicID;
	
	public float volume;

	public bool mute;
	
	/// <summary>
	/// New models start at full volume, so a first launch is audible.
	/// </summary>
	public MusicModel()
	{
		volume = 1f;
	}
}

public class MusicRegistry
{
	public Dictionary<string, AudioClip> music;
	
	public MusicRegistry()
	{
		music = new Dictionary<string, AudioClip>();
	}
}



public class MusicController : IMusicData, IMusicListener, IMusicCommand
{
	private const string MusicModel = "MusicModel";
	
	private MusicModel musicModel;
	
	private MusicRegistry musicRegistry;
	
	[Inject]
	public IConfigData ConfigData { get; set; }

	[Inject]
	public IResourceData ResourceData { get; set; }

	[Inject]
	public IMenuData MenuData { get; set; }

	[Inject]
	public ILocationData LocationData { get; set; }
	
	[Inject]
	public ISaveCommand SaveCommand { get; set; }

	[Inject]
	public IMenuListener MenuListener { get; set; }

	[Inject]
	public IGameListener GameListener { get; set; }
	
	
	#region Signal
	
	public event GameDelegate onPlay = delegate { };
	
	public event GameDelegate onMute = delegate { };
	
	public event GameDelegate onVolume = delegate { };
	
	#endregion

	#region IMusicData
	
	public float GetVolume()
	{
		return musicModel.volume;
	}
	
	public bool GetMute()
	{
		return musicModel.mute;
	}
	
	public string GetMusicID()
	{
		return musicModel.musicID;
	}
	
	public AudioClip GetMusic()
	{
		var musicID = this.GetMusicID();
		// The current ID has to be a key in the registry, which holds only tracks listed in the
		// configuration.
		return musicRegistry.music[musicID];
	}
	
	public AudioClip GetMusic(string musicID)
	{
		return musicRegistry.music[musicID];
	}
	
	#endregion
	

	#region IMusicCommand
	
	public void SetVolume(float value)
	{
		musicModel.volume = value;
		this.SaveModel();
		onVolume();
	}
	
	public void Mute(bool value)
	{
		musicModel.mute = value;
		this.SaveModel();
		onMute();
	}
	
	/// <summary>
	/// Only the track ID changes and it is not saved here; listeners decide whether playback
	/// restarts.
	/// </summary>
	public void Play(string musicID)
	{
		musicModel.musicID = musicID;
		onPlay();
	}
	
	#endregion

	#region Main

	/// <summary>
	/// Loads settings and clips before subscribing, so the first menu or game event can already
	/// resolve its track.
	/// </summary>
	[PostConstruct]
	public void PostContruct()
	{
		this.LoadModel();
		this.LoadRegistry();
		this.SubscribeToEvents();
	}
	
	private void LoadModel()
	{
		var load = SaveCommand.Load<MusicModel>(MusicModel, out musicModel);
		if (!load)
		{
			musicModel = new MusicModel();
			SaveModel();
		}
	}
	
	private void SaveModel()
	{
		SaveCommand.Save<MusicModel>(MusicModel, musicModel);
	}
	
	private void LoadRegistry()
	{
		musicRegistry = new MusicRegistry();
		var musics = ConfigData.GetMusic();
		foreach (var music in musics) {
			var musicID = music.ID;
			var path = music.Path;
			// A path that doesn't resolve leaves a null clip under its ID.
			var clip = Resources.Load<AudioClip>(path);
			musicRegistry.music[musicID] = clip;
		}
	}
	
	private void SubscribeToEvents()
	{
		MenuListener.onDisplay += this.OnDisplayMenu;
		GameListener.onStart += this.OnStartGame;
	}
	
	/// <summary>
	/// Main, Shelter and Map share the default track, Trailer and Character play the current
	/// location's map track, and any other state keeps what is playing.
	/// </summary>
	private void OnDisplayMenu()
	{
		var state = MenuData.GetState();
		switch (state)
		{
		case MenuState.Main:
		case MenuState.Shelter:
		case MenuState.Map:
			this.Play("music_default");
			break;			
		case MenuState.Trailer:
		case MenuState.Character:
			this.PlayLocationMap();
			break;
		}
	}
	
	private void OnStartGame()
	{
		this.PlayLocationBattle();
	}
	
	/// <summary>
	/// First throws when no configured track has a map location equal to the current location.
	/// </summary>
	private void PlayLocationMap()
	{
		var musicID = ConfigData.GetMusic()
			.First(x => x.LocationMap == LocationData.GetLocationID())
			.ID;
		
		Play(musicID);
	}
	
	/// <summary>
	/// Same lookup as PlayLocationMap but matched on the battle location, used when a game starts.
	/// </summary>
	private void PlayLocationBattle()
	{
		var musicID = ConfigData.GetMusic()
			.First(x => x.LocationBattle == LocationData.GetLocationID())
			.ID;
		
		Play(musicID);
	}
	
	#endregion
	
}
