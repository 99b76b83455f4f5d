/*
 * Loads a flat JSON object of key-to-text pairs, chosen by the device's system language, into a
 * dictionary once after injection. Lookups return the key itself when it is missing or mapped to
 * empty text. LocalizationModel has no fields.
 */
using System.Collections.Generic;
using SimpleJSON;
using strange.extensions.signal.impl;
using UnityEngine;
using Assets.Source.Configuration;

[System.Serializable]
public class LocalizationModel
{
}

public class LocalizationController : ILocalizationCommand, ILocalizationListener, ILocalizationData
{
    [Inject] public IConfigurationProviderData ConfigurationProviderData { get; set; }

    private Dictionary<string, string> dict = new Dictionary<string, string>();

    public string GetLocalizedString(string key)
    {
        string text;

        bool exist = dict.ContainsKey(key);

        if (exist)
        {
            text = dict[key];

            bool empty = string.IsNullOrEmpty(text);
            // An empty translation counts as missing, so the key is shown instead of blank text.
            text = empty ? key : text;
        }
        else
        {
            text = key;
        }

        return text;
    }

    [PostConstruct]
    public void Init()
    {
        InitDicts();
    }

    private void InitDicts()
    {
        string fileName;

        // All three Chinese variants share one file. Any language not listed falls back to
        // English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                fileName = "localization_chinese";
                break;
            case SystemLanguage.Russian:
                fileName = "localization_russian";
                break;
            default:
                fileName = "localization_english";
                break;
        }

        string content = ConfigurationProviderData.GetLocalizationConfiguration(fileName);

        // If the content does not parse to a JSON object, root is null and the dictionary stays
        // empty, so every lookup returns its key.
        JSONClass root = JSONNode.Parse(content) as JSONClass;

        if (root != null)
        {
            Dictionary<string, JSONNode> dictionary = root.GetDict;

            foreach (KeyValuePair<string, JSONNode> pair in dictionary)
            {
                // Assigning the node to a string uses SimpleJSON's implicit conversion to the
                // node's value.
                this.dict[pair.Key] = pair.Value;
            }
        }
    }
}
