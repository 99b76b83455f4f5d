/// <summary>
/// Reads the current and the previous MenuState.
/// </summary>
public interface IMenuData
{
    MenuState GetPrevState();
    MenuState GetState();
}
