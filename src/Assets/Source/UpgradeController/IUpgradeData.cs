/*
 * Settable point totals for health, armor, damage, and points still available.
 */
namespace Assets.Source.UpgradeController
{
    public interface IUpgradeData
    {
        int HealthPoints { get; set; }
        int ArmorPoints { get; set; }
        int DamagePoints { get; set; }
        int AvailablePoints { get; set; }
    }
}
