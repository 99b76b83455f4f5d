/// <summary>
/// Declares an interface with no members, so implementers owe it no methods at all.
/// </summary>
public interface ILocalizationCommand
{
}
