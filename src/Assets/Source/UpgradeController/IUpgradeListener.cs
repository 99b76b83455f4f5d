/*
 * Events for added available points, for health, damage and armor point additions that carry an
 * integer, and for saves and resets.
 */
using System;

namespace Assets.Source.UpgradeController
{
    public interface IUpgradeListener
    {
        event Action OnAvailablePointsAdd;
        event Action<int> OnHealthPointAdd;
        event Action<int> OnDamagePointAdd;
        event Action<int> OnArmorPointAdd;
        event Action OnSavePoints;
        event Action OnResetPoints;
    }
}
