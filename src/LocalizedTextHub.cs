/*
 * After injection, replaces each listed text's current content, read as a localization key, with
 * its localized string.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class LocalizedTextHub : View
{
    [Inject] public ILocalizationData LocalizationData { get; set; }

    [SerializeField] private LocalizedText[] texts;

    [PostConstruct]
    public void Init()
    {
        LocalizeAll();
    }

    private void LocalizeAll()
    {
        foreach (LocalizedText text in texts)
        {
            text.Text = LocalizationData.GetLocalizedString(text.Text);
        }
    }
}
