/// <summary>
/// Through this interface, GetType() returns a string rather than the runtime Type.
/// </summary>
public interface ILimitData
{
    string GetType();
    int GetLimit();
    bool CheckType();
    bool CheckLimit();
}
