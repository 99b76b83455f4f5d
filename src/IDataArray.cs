/// <summary>
/// A sized container whose objects are put by string key but read back by int index.
/// </summary>
public interface IDataArray
{
    int Length { get; }

    void PutDataObject(string key, IDataObject value);

    IDataObject GetDataObject(int index);
}
