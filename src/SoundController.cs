/*
 * Holds the persisted sound settings and a table of clips per sound ID, and turns play requests
 * into events. Settings load from the save under the SoundModel key, or start as defaults and are
 * saved at once. Play only records the sound ID and raises onPlay; listeners then pick a clip
 * through GetSound.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.injector;

public class SoundController : ISoundData, ISoundCommand, ISoundListener {
	private const string SoundModel = "SoundModel";

	private SoundModel soundModel;
	private SoundRegistry soundRegistry;

	/// <summary>
	/// Each event starts with an empty handler, so raising it needs no null check.
	/// </summary>
	public event GameDelegate onPlay = () => { };
	public event GameDelegate onMute = () => { };
	public event GameDelegate onVolume = () => { };

	[Inject]
	public IConfigData ConfigData { get; set; }

	[Inject]
	public IResourceData ResourceData { get; set; }

	[Inject]
	public ISaveCommand SaveCommand { get; set; }

	[PostConstruct]
	public void PostConstruct() {
		Load();
		LoadRegistry();
	}

	private void Load() {
		LoadSound();
		LoadRegistry();
	}

	private void LoadSound() {
		bool load = SaveCommand.Load<SoundModel>(SoundModel, out soundModel);

		if (!load) {
			soundModel = new SoundModel();
			Save();
		}
	}

	/// <summary>
	/// Builds a new table on each call: every SoundInfo ID maps to one clip per path, and a
	/// repeated ID replaces the earlier entry.
	/// </summary>
	private void LoadRegistry() {
		soundRegistry = new SoundRegistry();

		SoundInfo[] sounds = ConfigData.GetSounds();
		foreach (SoundInfo sound in sounds) {
			string id = sound.ID;
			string[] paths = sound.Path;
			AudioClip[] list = new AudioClip[paths.Length];
			for (int i = 0; i < paths.Length; i++) {
				list [i] = Resources.Load<AudioClip>(paths [i]);
			}
			soundRegistry.sounds [id] = list;
		}
	}

	private void Save() {
		SaveCommand.Save<SoundModel>(SoundModel, soundModel);
	}


	public float GetVolume() {
		return soundModel.volume;
	}

	public bool GetMute() {
		return soundModel.mute;
	}

	public string GetSoundID() {
		return soundModel.soundID;
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so any clip in the list can come up;
	/// an ID missing from the table makes the dictionary indexer throw.
	/// </summary>
	public AudioClip GetSound() {
		string id = GetSoundID();
		AudioClip[] list = soundRegistry.sounds[id];
		AudioClip clip = list[Random.Range(0, list.Length)];
		return clip;
	}

	public AudioClip GetSound(string soundID) {
		AudioClip[] list = soundRegistry.sounds[soundID];
		AudioClip clip = list[Random.Range(0, list.Length)];
		return clip;
	}

	public void SetVolume(float value) {
		soundModel.volume = value;
		Save();
		onVolume();
	}

	public void Mute(bool value) {
		soundModel.mute = value;
		Save();
		onMute();
	}

	/// <summary>
	/// The ID is kept only in memory, unlike volume and mute, which are saved.
	/// </summary>
	public void Play(string soundID) {
		soundModel.soundID = soundID;
		onPlay();
	}

	/// <summary>
	/// States without a case play nothing; Match hands the choice to PlayTurn.
	/// </summary>
	public void Play(FieldAction fieldAction) {
		FieldState state = fieldAction.State;
		switch (state) {
			case FieldState.Swap: {
				Play("sound_swap");
				break;
			}

			case FieldState.Pingpong: {
				Play("sound_pingpong");
				break;
			}

			case FieldState.Match: {
				PlayTurn();
				break;
			}

			case FieldState.Pass: {
				Play("sound_pass");
				break;
			}

			case FieldState.SuperBonus: {
				Play("sound_super_bonus");
				break;
			}

			case FieldState.Success: {
				Play("sound_success");
				break;
			}

			case FieldState.Failed: {
				Play("sound_failed");
				break;
			}

			case FieldState.Destruct: {
				Play("sound_destruct");
				break;
			}
		}
	}

	/// <summary>
	/// Checks each configured sound's condition against the turn data in config order; the first
	/// that passes plays, and if none passes nothing plays.
	/// </summary>
	public void PlayTurn() {
		Dictionary<string, int> data = ResourceData.GetTurnDictionary();
		SoundInfo[] infos = ConfigData.GetSounds();

		foreach (SoundInfo info in infos) {
			ICondition condition = info.Condition;
			bool check = condition.Check(data);
			if (check) {
				Play(info.ID);
				return;
			}
		}
	}
}
