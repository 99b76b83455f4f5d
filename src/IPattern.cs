/// <summary>
/// A grid pattern with a size, a match value, an x,y indexer, and positions worked out from a
/// pivot.
/// </summary>
public interface IPattern
{
    int Height { get; }
    int Width { get; }
    int Match { get; }
    int this[int x, int y] { get; }
    Position[] GetPositions(Position pivot);
}
