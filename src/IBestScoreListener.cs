/// <summary>
/// A public interface without members, so implementing it adds no obligation to a class.
/// </summary>
public interface IBestScoreListener
{
}
