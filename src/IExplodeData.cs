/// <summary>
/// Grid size, a HasAction/GetAction pair for ExplodeAction, and effect views by ID.
/// </summary>
public interface IExplodeData
{
    int GetWidth();
    int GetHeight();
    bool HasAction();

    ExplodeAction GetAction();
    EffectView GetEffectView(string effectID);
}
