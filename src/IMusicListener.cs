/// <summary>
/// Parameterless events for play, mute and volume changes.
/// </summary>
public interface IMusicListener
{
    event GameDelegate onPlay;
    event GameDelegate onMute;
    event GameDelegate onVolume;
}
