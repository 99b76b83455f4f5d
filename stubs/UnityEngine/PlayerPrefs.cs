// Stand-in for Unity's PlayerPrefs: the values live in a JSON file, written at each change. The
// file is PLAYERPREFS_PATH when that environment variable is set, else playerprefs.json beside
// the program.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
  public static class PlayerPrefs {
    private static Dictionary<string, object> values;
    private static string loadedFrom;

    public static string FilePath {
      get {
        string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
        return string.IsNullOrEmpty(path) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.json") : path;
      }
    }

    private static Dictionary<string, object> Values {
      get {
        if (values == null || loadedFrom != FilePath) {
          loadedFrom = FilePath;
          values = File.Exists(loadedFrom)
            ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(loadedFrom)) ?? new Dictionary<string, object>()
            : new Dictionary<string, object>();
        }
        return values;
      }
    }

    private static void Set(string key, object value) {
      Values[key] = value;
      // Unity keeps changes in memory until Save or quit. This stub rewrites the whole file on
      // every SetInt, SetFloat, SetString, DeleteKey and DeleteAll.
      Save();
    }

    public static void Save() {
      File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
    }

    public static bool HasKey(string key) { return Values.ContainsKey(key); }
    public static void SetInt(string key, int value) { Set(key, value); }
    public static void SetFloat(string key, float value) { Set(key, value); }
    public static void SetString(string key, string value) { Set(key, value); }

    public static int GetInt(string key, int defaultValue = 0) {
      return Values.TryGetValue(key, out object value) && (value is long || value is int) ? Convert.ToInt32(value) : defaultValue;
    }

    public static float GetFloat(string key, float defaultValue = 0) {
      return Values.TryGetValue(key, out object value) && (value is double || value is long) ? Convert.ToSingle(value) : defaultValue;
    }

    public static string GetString(string key, string defaultValue = "") {
      return Values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
    }

    public static void DeleteKey(string key) {
      Values.Remove(key);
      Save();
    }

    public static void DeleteAll() {
      Values.Clear();
      Save();
    }
  }
}
