/// <summary>
/// Upgrade queries for the points available and, for each of health, armor and damage, its points,
/// level, value, upgraded value, step and a point check.
/// </summary>
public interface IUpgradeData
{
	int GetPoints ();
	int GetHealthPoints ();
	int GetArmorPoints ();
	int GetDamagePoints ();
	int GetHealthLevel ();
	int GetArmorLevel ();
	int GetDamageLevel ();
	int GetHealthValue ();
	int GetArmorValue ();
	int GetDamageValue ();
	int GetUpgradeHealthValue ();
	int GetUpgradeArmorValue ();
	int GetUpgradeDamageValue ();
	int GetHealthStep ();
	int GetArmorStep ();
	int GetDamageStep ();
	bool CheckPoints ();
	bool CheckHealthPoints ();
	bool CheckArmorPoints ();
	bool CheckDamagePoints ();
}
