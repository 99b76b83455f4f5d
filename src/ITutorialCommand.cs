/// <summary>
/// Starts the tutorial and marks it complete.
/// </summary>
public interface ITutorialCommand
{
	void Tutorial ();
	void Complete ();
}
