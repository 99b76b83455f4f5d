/// <summary>
/// An interface with no members, so every class that implements it satisfies it at once.
/// </summary>
public interface ILocalizationListener
{
}
