/// <summary>
/// An empty public interface that asks no methods, properties or events of implementers.
/// </summary>
public interface IBestScoreData
{
}
