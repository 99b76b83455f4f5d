/// <summary>
/// A public interface with no members, so implementing classes need write nothing for it.
/// </summary>
public interface IAchievementListener
{
}
