/*
 * Accepts a field action for the bonus effect logic to process.
 */
namespace Assets.Source.BonusEffectController
{
    public interface IBonusEffectCommand
    {
        void ProcessAction(FieldAction action);
    }
}
