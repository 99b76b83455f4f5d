/// <summary>
/// Two parameterless limit events: onCreate and onLimit.
/// </summary>
public interface ILimitListener
{
    event GameDelegate onCreate;
    event GameDelegate onLimit;
}
