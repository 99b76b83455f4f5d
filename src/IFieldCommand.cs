/// <summary>
/// Field actions: tip, swap two positions, special, set the three int grids, and print.
/// </summary>
public interface IFieldCommand
{
    void Tip();
    void Swap(Position from, Position to);
    void Special();

    void SetInteract(int[,] interact);
    void SetGenerate(int[,] generate);
    void SetSpawns(int[,] spawns);

    void PrintField();
}
