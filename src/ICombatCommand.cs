/// <summary>
/// A parameterless Combat call, plus two AddAction overloads, one with and one without an action
/// string.
/// </summary>
public interface ICombatCommand
{
    void Combat();

    void AddAction(CombatState state);
    void AddAction(CombatState state, string action);
}
