/// <summary>
/// Returns the localized string for a key.
/// </summary>
public interface ILocalizationData
{
    string GetLocalizedString(string key);
}
