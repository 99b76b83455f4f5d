/*
 * Shows on/off icons for sound and music that follow the mute state in the sound and music data. A
 * click only passes the requested mute flag to a command. The icons change when a listener raises
 * onMute, which runs the same refresh that Init uses. The subscriptions made in Init are removed
 * in OnDestroy.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class VolumeSubMenu : SubMenu
{

    [SerializeField] private GameObject soundOn;
    [SerializeField] private GameObject soundOff;

    [SerializeField] private GameObject musicOn;
    [SerializeField] private GameObject musicOff;

    [Inject]
    public ISoundCommand SoundCommand { get; set; }

    [Inject]
    public IMusicCommand MusicCommand { get; set; }

    [Inject]
    public ISoundData SoundData { get; set; }

    [Inject]
    public IMusicData MusicData { get; set; }

    [Inject]
    public ISoundListener SoundListener { get; set; }

    [Inject]
    public IMusicListener MusicListener { get; set; }

    public void SoundClick(bool mute)
	{
		SoundCommand.Mute (mute);
	}

	public void MusicClick(bool mute)
	{
		MusicCommand.Mute (mute);
	}

    [PostConstruct]
    public void Init()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        OnSoundMute();
        OnMusicMute();
    }

    private void Listen()
    {
        SoundListener.onMute += OnSoundMute;
        MusicListener.onMute += OnMusicMute;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SoundListener.onMute -= OnSoundMute;
        MusicListener.onMute -= OnMusicMute;
    }

    /// <summary>
    /// Both objects are set from the same flag, so exactly one of on and off is active.
    /// </summary>
    private void OnSoundMute()
    {
        soundOn.SetActive(!SoundData.GetMute());
        soundOff.SetActive(SoundData.GetMute());
    }

    private void OnMusicMute()
    {
        musicOn.SetActive(!MusicData.GetMute());
        musicOff.SetActive(MusicData.GetMute());
    }
	
}
