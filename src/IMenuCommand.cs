/// <summary>
/// Registers an IMenu for a MenuState; Display and Close also take a state.
/// </summary>
public interface IMenuCommand
{
    void RegisterMenu(MenuState state, IMenu menu);
    void Display(MenuState state, bool exclude);
    void Close(MenuState state);
}
