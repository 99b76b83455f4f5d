/// <summary>
/// Declares a public interface with no members, so implementing it demands no methods.
/// </summary>
public interface IAchievementCommand
{
}
