/*
 * Exposes one configuration string for each game area, from field and player settings through ads
 * and refuelling. Each property returns plain text, and the interface sets no format for it, so
 * consumers parse each string themselves.
 */
namespace Assets.Source.Configuration
{
    public interface IConfigurationProviderData
    {
        string FieldConfiguration { get; }
        string PlayerConfiguration { get; }
        string EquipmentConfiguration { get; }
        string LevelConfiguration { get; }
        string ArmorConfiguration { get; }
        string WeaponConfiguration { get; }
        string HelmetConfiguration { get; }
        string TransportConfiguration { get; }
        string ChestConfiguration { get; }
        string LocationConfiguration { get; }
        string MissionConfiguratiom { get; }
        string BoostConfiguration { get; }
        string TutorialConfiguration { get; }
        string EnemyConfiguration { get; }
        string ItemConfiguration { get; }
        string SpawnConfiguration { get; }
        string MatchPatternConfiguration { get; }
        string TipPatternConfiguration { get; }
        string WowConfiguration { get; }
        string UpgradeConfiguration { get; }
        string EffectConfiguration { get; }
        string PurchasesConfiguration { get; }
        string SoundConfiguration { get; }
        string MusicConfiguration { get; }
        string ReviveConfiguration { get; }
        string AdsConfiguration { get; }
        string RefuelConfiguration { get; }
        /// <summary>
        /// Localization is the only configuration chosen by a string key, so one provider can serve
        /// several key-selected localization texts.
        /// </summary>
        string GetLocalizationConfiguration(string key);
    }
}
