using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Source.SaveController
{
    /// <summary>
    /// One value kept in PlayerPrefs under its key, written at once on each set. It works before
    /// injection (field initializers), and PlayerPrefs.DeleteAll brings back the default.
    /// </summary>
    public class SavedValue<T>
    {
        private readonly T defaultValue;
        private readonly string key;

        public SavedValue(T defaultValue, string key)
        {
            this.defaultValue = defaultValue;
            this.key = key;
        }

        public T Value
        {
            get { return PlayerPrefs.HasKey(key) ? JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key)) : defaultValue; }
            set
            {
                PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
                PlayerPrefs.Save();
            }
        }
    }
}
