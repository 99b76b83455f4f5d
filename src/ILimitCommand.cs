/// <summary>
/// Changes a limit by one with Increment and Decrement, or by an int with Add and Remove.
/// </summary>
public interface ILimitCommand
{
    void Increment();
    void Decrement();
    void Add(int value);
    void Remove(int value);
}
