/// <summary>
/// Triggers a wow effect with no argument, by effect ID, or from a field or combat state.
/// </summary>
public interface IWowCommand
{
	void Wow ();
	void Wow (string effectID);
	void Wow (FieldState state);
	void Wow (CombatState state);
}
