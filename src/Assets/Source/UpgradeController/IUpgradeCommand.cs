/*
 * Adds available points, 5 by default, spends them on health, armor or damage, then saves or
 * resets them.
 */
namespace Assets.Source.UpgradeController
{
    public interface IUpgradeCommand
    {
        void AddAvailablePoints(int pointsToAdd = 5);
        void AddHealthPoint();
        void AddArmorPoint();
        void AddDamagePoint();
        void ResetPoints();
        void SavePoints();
    }
}
