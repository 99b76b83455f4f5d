/// <summary>
/// Seven parameterless mission events: skull, score, select, start, complete, unlock and pass.
/// </summary>
public interface IMissionListener
{
    event GameDelegate onSkull;
    event GameDelegate onScore;
    event GameDelegate onSelect;
    event GameDelegate onStart;
    event GameDelegate onComplete;
    event GameDelegate onUnlock;
    event GameDelegate onPass;
}
