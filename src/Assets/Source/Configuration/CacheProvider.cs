/*
 * Keeps a validated copy of the JSON configuration in PlayerPrefs and returns sections of it by
 * key. The constructor picks the copy to serve. A valid last-downloaded copy is promoted to
 * current; otherwise a valid stored current copy is reused; entries that fail validation are
 * deleted. CacheServerData only records new valid data under the last-download key, so that data
 * is served from the next construction on, not by the running instance.
 */
using System;
using SimpleJSON;
using UnityEngine;

namespace Assets.Source.Configuration
{
    internal class CacheProvider
    {
        private const string LastDownloadValidCacheKey = "CacheProvider.LastDownloadValidCache";
        private const string CurrentCacheToProvideKey = "CacheProvider.CurrentCacheToProvide";

        /// <summary>
        /// Set only in the constructor, so it reflects PlayerPrefs at that moment;
        /// ConfigurationProvider checks it before calling GetConfiguration.
        /// </summary>
        private bool canProvide;
        private string currentCache;
        private string downloadedCache;   

        internal CacheProvider()
        {
            this.canProvide = false;

            bool lastCacheExists = PlayerPrefs.HasKey(LastDownloadValidCacheKey);
            bool currentCacheExists = PlayerPrefs.HasKey(CurrentCacheToProvideKey);

            if (lastCacheExists)
            {
                string lastCache = PlayerPrefs.GetString(LastDownloadValidCacheKey);

                if (this.ValidateData(lastCache))
                {
                    this.currentCache = lastCache;

                    PlayerPrefs.SetString(CurrentCacheToProvideKey, this.currentCache);
                    PlayerPrefs.Save();

                    this.canProvide = true;

                    // The downloaded copy takes priority, and the current key has already been
                    // overwritten with it, so the stored current copy is not examined.
                    return;
                }
                else
                {
                    // An invalid download is removed so it is not tried again, and the older
                    // current copy is checked next.
                    PlayerPrefs.DeleteKey(LastDownloadValidCacheKey);
                }
            }

            if (currentCacheExists)
            {
                string current = PlayerPrefs.GetString(CurrentCacheToProvideKey);

                if (this.ValidateData(current))
                {
                    this.canProvide = true;
                    this.currentCache = current;

                    PlayerPrefs.SetString(CurrentCacheToProvideKey, this.currentCache);
                    PlayerPrefs.Save();
                }
                else
                {
                    // With both copies missing or invalid, canProvide stays false.
                    PlayerPrefs.DeleteKey(CurrentCacheToProvideKey);
                }
            }
        }
   
        public bool CanProvide
        {
            get { return this.canProvide; }
        }

        public void CacheServerData(string data)
        {
            if (this.ValidateData(data))
            {
                // Data equal to what is already served is not written, so an unchanged download
                // causes no PlayerPrefs write.
                if (!string.Equals(data, this.currentCache, StringComparison.InvariantCulture))
                {
                    PlayerPrefs.SetString(LastDownloadValidCacheKey, data);
                    PlayerPrefs.Save();
                }
            }
        }

        public string GetConfiguration(string typeKey)
        {
            // Parses the whole cached text on every call and returns the section's ToString text;
            // a section that is null or renders empty yields string.Empty.
            var node = JSONNode.Parse(this.currentCache)[typeKey];

            return node != null && !string.IsNullOrEmpty(node.ToString()) ? node.ToString() : string.Empty;
        }

        private bool ValidateData(string cfg)
        {
            var node = JSON.Parse(cfg);

            // Valid only if every key in ConfigKeys maps to a node that is non-null and renders
            // non-empty; the first failing key returns false.
            foreach (string key in ConfigurationProvider.ConfigKeys)
            {
                var conf = node[key];

                if (conf == null || string.IsNullOrEmpty(conf.ToString()))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
