/// <summary>
/// Sets a float volume and a mute flag, and plays music by ID.
/// </summary>
public interface IMusicCommand
{
    void SetVolume(float value);
    void Mute(bool value);
    void Play(string musicID);
}
