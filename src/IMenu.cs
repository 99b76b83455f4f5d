/// <summary>
/// A menu that IMenuCommand can register: a display counter, an always-on-top flag, display, close
/// and depth.
/// </summary>
public interface IMenu
{
    int DisplayCounter { get; }
    bool AlwaysOnTop { get; }
    void Display();
    void Close();

    void SetDepth(int value); 
}
