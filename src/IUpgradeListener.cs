/// <summary>
/// Events for point changes, saving, clearing, and each stat's level.
/// </summary>
public interface IUpgradeListener
{
	event GameDelegate onPoints;
	event GameDelegate onSave;
	event GameDelegate onClear;
	event GameDelegate onHealthLevel;
	event GameDelegate onArmorLevel;
	event GameDelegate onDamageLevel;
}
