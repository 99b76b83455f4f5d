/// <summary>
/// An empty public interface that a class can implement without adding any members.
/// </summary>
public interface IAchievementData
{
}
