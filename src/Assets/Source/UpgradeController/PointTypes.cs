/*
 * Names the three upgradeable stats with fixed integer values 0 to 2.
 */
namespace Assets.Source.UpgradeController
{
    public enum PointTypes
    {
        Health = 0,
        Armor = 1,
        Damage = 2
    }
}
