/*
 * Exposes each configuration section of the game as a JSON string, each read by a fixed top-level
 * key. After Init creates the providers, every property getter goes through GetConfigurationByKey.
 * It reads from the PlayerPrefs-backed CacheProvider when that holds a valid copy, and from
 * ResourceProvider otherwise. CanProvide is fixed when the CacheProvider is constructed, so one
 * Init yields one source for all later reads. ConfigKeys lists the sections a cached copy must
 * contain before it is used at all.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace Assets.Source.Configuration
{
    public class ConfigurationProvider : IConfigurationProviderData
    {
        /// <summary>
        /// Top-level member names in the configuration JSON. AddvertisementConfigurationKey and
        /// AdsConfigurationKey hold the same value, "ads", so AdvertisementConfiguraton and
        /// AdsConfiguration return the same section.
        /// </summary>
        public const string FieldConfigurationKey = "field";
        public const string PlayerConfigurationKey = "player";
        public const string EquipmentConfigurationKey = "equipment";
        public const string LevelConfigurationKey = "levels";
        public const string ArmorConfigurationKey = "armors";
        public const string WeaponConfigurationKey = "weapons";
        public const string HelmetConfigurationKey = "helmets";
        public const string TransportConfigurationKey = "transports";
        public const string ChestConfigurationKey = "chests";
        public const string LocationConfigurationKey = "locations";
        public const string MissionConfiguratiomKey = "missions";
        public const string BoostConfigurationKey = "boosts";
        public const string TutorialConfigurationKey = "tutorials";
        public const string EnemyConfigurationKey = "enemies";
        public const string ItemConfigurationKey = "items";
        public const string SpawnConfigurationKey = "spawns";
        public const string MatchPatternConfigurationKey = "match_patterns";
        public const string TipPatternConfigurationKey = "tip_patterns";
        public const string UpgradeConfigurationKey = "upgrades";
        public const string WowConfigurationKey = "wows";
        public const string EffectConfigurationKey = "effects";
        public const string AddvertisementConfigurationKey = "ads";
        public const string PurchaseConfigurationKey = "purchases";
        public const string SoundConfigurationKey = "sounds";
        public const string MusicConfigurationKey = "music";
        public const string ReviveConfigurationKey = "revives";
        public const string AdsConfigurationKey = "ads";
        public const string RefuelConfigurationKey = "refuel";
        /// <summary>
        /// These three have no property of their own; they are read through
        /// GetLocalizationConfiguration.
        /// </summary>
        public const string LocalizationDefaultKey = "localization_default";
        public const string LocalizationEnglishKey = "localization_english";
        public const string LocalizationRussianKey = "localization_russian";

        /// <summary>
        /// Assigned in Init and null until then, so a getter called before Init throws
        /// NullReferenceException.
        /// </summary>
        private CacheProvider cacheProvider;
        private ResourceProvider resourceProvider;
        /// <summary>
        /// Receives the same CacheProvider instance that the getters read.
        /// </summary>
        private RemoteDataProvider remoteDataProvider;

        /// <summary>
        /// CacheProvider validates stored data against this list, so adding a key here makes any
        /// cached copy that lacks it invalid.
        /// </summary>
        public static readonly List<string> ConfigKeys = new List<string>
        {            
            FieldConfigurationKey,
            PlayerConfigurationKey,
            EquipmentConfigurationKey,
            LevelConfigurationKey,
            ArmorConfigurationKey,
            WeaponConfigurationKey,
            HelmetConfigurationKey,
            TransportConfigurationKey,
            ChestConfigurationKey,
            LocationConfigurationKey,
            MissionConfiguratiomKey,
            BoostConfigurationKey,
            TutorialConfigurationKey,
            EnemyConfigurationKey,
            ItemConfigurationKey,
            SpawnConfigurationKey,
            MatchPatternConfigurationKey,
            TipPatternConfigurationKey,
            UpgradeConfigurationKey,
            WowConfigurationKey,
            EffectConfigurationKey,
            PurchaseConfigurationKey,
            SoundConfigurationKey,
            MusicConfigurationKey,
            ReviveConfigurationKey,
            AdsConfigurationKey,
            RefuelConfigurationKey,
            LocalizationDefaultKey,
            LocalizationEnglishKey,
            LocalizationRussianKey
        };

        /// <summary>
        /// The order of the three lines matters. RemoteDataProvider takes the CacheProvider created
        /// first, and building it before that assignment would pass null.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            this.cacheProvider = new CacheProvider();
            this.resourceProvider = new ResourceProvider();
            this.remoteDataProvider = new RemoteDataProvider(this.cacheProvider);
        }

        /// <summary>
        /// The choice is all-or-nothing, not per key. With a valid cache, a key outside ConfigKeys
        /// that is missing there returns string.Empty instead of the resource value.
        /// </summary>
        private string GetConfigurationByKey(string typeKey)
        {
            if (this.cacheProvider.CanProvide)
            {
                return this.cacheProvider.GetConfiguration(typeKey);
            }

            return this.resourceProvider.GetConfiguration(typeKey); 
        }
        
        /// <summary>
        /// Each property below is a getter over GetConfigurationByKey with its matching constant.
        /// Nothing is stored, so every read re-parses the cached JSON when the cache is in use.
        /// </summary>
        public string FieldConfiguration
        {
            get { return GetConfigurationByKey(FieldConfigurationKey); }
        }

        public string PlayerConfiguration
        {
            get { return GetConfigurationByKey(PlayerConfigurationKey); }
        }

        public string EquipmentConfiguration {
            get { return GetConfigurationByKey(EquipmentConfigurationKey); }
        }

        public string LevelConfiguration
        {
            get { return GetConfigurationByKey(LevelConfigurationKey); }
        }

        public string ArmorConfiguration
        {
            get {return GetConfigurationByKey(ArmorConfigurationKey);}
        }

        public string WeaponConfiguration
        {
            get {return GetConfigurationByKey(WeaponConfigurationKey);}
        }

        public string HelmetConfiguration
        {
            get { return GetConfigurationByKey(HelmetConfigurationKey); }
        }

        public string TransportConfiguration
        {
            get { return GetConfigurationByKey(TransportConfigurationKey); }
        }

        public string ChestConfiguration
        {
            get { return GetConfigurationByKey(ChestConfigurationKey); }
        }

        public string LocationConfiguration
        {
            get { return GetConfigurationByKey(LocationConfigurationKey); }
        }

        public string MissionConfiguratiom
        {
            get { return GetConfigurationByKey(MissionConfiguratiomKey); }
        }

        public string BoostConfiguration
        {
            get { return GetConfigurationByKey(BoostConfigurationKey); }
        }

        public string TutorialConfiguration
        {
            get { return GetConfigurationByKey(TutorialConfigurationKey); }
        }

        public string EnemyConfiguration
        {
            get { return GetConfigurationByKey(EnemyConfigurationKey); }
        }

        public string ItemConfiguration
        {
            get { return GetConfigurationByKey(ItemConfigurationKey); }
        }

        public string SpawnConfiguration
        {
            get { return GetConfigurationByKey(SpawnConfigurationKey); }
        }

        public string MatchPatternConfiguration
        {
            get { return GetConfigurationByKey(MatchPatternConfigurationKey); }
        }

        public string TipPatternConfiguration
        {
            get { return GetConfigurationByKey(TipPatternConfigurationKey); }
        }

        public string UpgradeConfiguration
        {
            get { return GetConfigurationByKey(UpgradeConfigurationKey); }
        }
        public string WowConfiguration
        {
            get { return GetConfigurationByKey(WowConfigurationKey); }
        }

        public string EffectConfiguration
        {
            get { return GetConfigurationByKey(EffectConfigurationKey); }
        }

        public string AdvertisementConfiguraton
        {
            get { return GetConfigurationByKey(AddvertisementConfigurationKey); }
        }

        public string PurchasesConfiguration
        {
            get { return GetConfigurationByKey(PurchaseConfigurationKey); }
        }

        public string SoundConfiguration
        {
            get { return GetConfigurationByKey(SoundConfigurationKey); }
        }
        
        public string MusicConfiguration
        {
            get { return GetConfigurationByKey(MusicConfigurationKey); }
        }
        
        public string ReviveConfiguration
        {
            get { return GetConfigurationByKey(ReviveConfigurationKey); }
        }
        
        public string AdsConfiguration
        {
            get { return GetConfigurationByKey(AdsConfigurationKey); }
        }
        
        public string RefuelConfiguration
        {
            get { return GetConfigurationByKey(RefuelConfigurationKey); }
        }
        
        /// <summary>
        /// Accepts any key, such as the three localization constants. With the cache in use, a key
        /// absent from the cached JSON yields string.Empty.
        /// </summary>
        public string GetLocalizationConfiguration(string key)
        {
            return GetConfigurationByKey(key);
        }
    }
}
