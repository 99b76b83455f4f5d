/// <summary>
/// Commands that change player resources: collecting what an action yields, adding amounts to each
/// stat, currency and counter, adding named items or turns, and clearing stats, items and turns.
/// </summary>
public interface IResourceCommand
{
	void Collect (IAction action);
	void AddHealth (int value);
	void AddDurability (int value);
	void AddDamage (int value);
	void AddMoney (int value);
	void AddVimers (int value);
	void AddFuel (int value);
	void AddChest (int value);
	void AddExp (int value);
	void AddItem (string item, int value);
	void AddTurn (string item, int value);
	void ClearHealth ();
	void ClearDurability ();
	void ClearDamage ();
	void ClearItems ();
	void ClearTurns ();
}
