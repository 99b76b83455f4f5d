/// <summary>
/// Adds or removes points, spends them on stats, and saves or clears them.
/// </summary>
public interface IUpgradeCommand
{
	void AddPoints (int value);
	void RemovePoints (int value);
	void AddHealthPoint ();
	void AddArmorPoint ();
	void AddDamagePoint ();
	void SavePoints ();
	void ClearPoints ();
}
