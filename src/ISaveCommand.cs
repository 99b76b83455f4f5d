/// <summary>
/// Generic save and load by string key; Load returns a bool alongside its out value.
/// </summary>
public interface ISaveCommand
{
	void Save<T> (string key, T value);
	bool Load<T> (string key, out T value);
}
