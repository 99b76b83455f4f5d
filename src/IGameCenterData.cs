/// <summary>
/// A single authentication check, IsAuthenicated, declared as a method returning bool.
/// </summary>
public interface IGameCenterData
{
    bool IsAuthenicated();
}
