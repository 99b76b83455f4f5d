/// <summary>
/// Declares no members, so any class may implement it without extra code.
/// </summary>
public interface IBestScoreCommand
{
}
