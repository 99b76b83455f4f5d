/// <summary>
/// Reports and returns a pending wow action, and looks up effect views by ID.
/// </summary>
public interface IWowData
{
	bool HasAction ();
	WowAction GetAction ();
	EffectView GetEffectView (string effectID);
}
