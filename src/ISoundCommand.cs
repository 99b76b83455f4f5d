/// <summary>
/// Sets the volume, mutes, and plays sounds by ID or by field action.
/// </summary>
public interface ISoundCommand
{
	void SetVolume (float value);
	void Mute (bool value);
	void Play (string soundID);
    void Play(FieldAction fieldAction);
}
