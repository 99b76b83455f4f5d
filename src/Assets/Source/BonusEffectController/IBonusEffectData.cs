/*
 * Reports whether a bonus action is pending or the bonus phase has begun, and returns the action.
 */
namespace Assets.Source.BonusEffectController
{
    public interface IBonusEffectData
    {
        bool HasAction();
        bool BonusPhaseBegun();
        BonusEffectAction GetAction();
    }
}
