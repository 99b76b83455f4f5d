// Stand-in for Unity's Resources: reads the files under the program's Resources/ folder. A .json
// or .txt file is a TextAsset; a ScriptableObject is read from a JSON file of its public fields
// (a Unity object written as its name becomes a blank object of that name); a component prefab is
// a blank prefab of that type with the serialized values its JSON file holds; any other asset
// (Sprite, AudioClip) is a blank object named after its placeholder file. Null where nothing is.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine {
  public static class Resources {
    private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

    private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

    public static T Load<T>(string path) where T : Object {
      return (T)Load(path, typeof(T));
    }

    public static ResourceRequest LoadAsync<T>(string path) where T : Object {
      return new ResourceRequest { asset = Load(path, typeof(T)), isDone = true };
    }

    public static Object Load(string path, Type type) {
      if (string.IsNullOrEmpty(path)) {
        return null;
      }
      string key = type.FullName + ":" + path;
      if (cache.TryGetValue(key, out Object cached)) {
        return cached;
      }
      string file = Find(path);
      if (file == null) {
        return null;
      }
      string name = Path.GetFileNameWithoutExtension(file);
      Object asset;
      if (type == typeof(TextAsset)) {
        asset = new TextAsset(File.ReadAllText(file));
      }
      else if (typeof(ScriptableObject).IsAssignableFrom(type)) {
        asset = (Object)Read(JToken.Parse(File.ReadAllText(file)), type);
      }
      else if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) {
        Component prefab = Cloner.Blank(type == typeof(GameObject) ? typeof(Transform) : type, name, DataOf(file));
        asset = type == typeof(GameObject) ? (Object)prefab.gameObject : prefab;
      }
      else {
        asset = (Object)Activator.CreateInstance(type, true);
      }
      asset.name = name;
      cache[key] = asset;
      return asset;
    }

    /// <summary>The JSON object of the file at the path, or null where there is none.</summary>
    public static JObject Data(string path) {
      return DataOf(Find(path));
    }

    private static JObject DataOf(string file) {
      return file != null && file.EndsWith(".json") ? JToken.Parse(File.ReadAllText(file)) as JObject : null;
    }

    private static string Find(string path) {
      string full = Path.Combine(Root, path);
      string directory = Path.GetDirectoryName(full);
      if (!Directory.Exists(directory)) {
        return null;
      }
      string name = Path.GetFileName(full);
      return Directory.GetFiles(directory).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f).FirstOrDefault();
    }

    /// <summary>Builds a value of the type from JSON; Unity objects are named blanks.</summary>
    private static object Read(JToken token, Type type) {
      if (token == null || token.Type == JTokenType.Null) {
        return null;
      }
      if (typeof(Object).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type)) {
        string objectName = token.ToString();
        if (typeof(Component).IsAssignableFrom(type)) {
          return Cloner.Blank(type, objectName);
        }
        Object blank = type == typeof(GameObject) ? new GameObject(objectName, true) : (Object)Activator.CreateInstance(type, true);
        blank.name = objectName;
        return blank;
      }
      if (type.IsArray) {
        JArray items = (JArray)token;
        Array array = Array.CreateInstance(type.GetElementType(), items.Count);
        for (int i = 0; i < items.Count; ++i) {
          array.SetValue(Read(items[i], type.GetElementType()), i);
        }
        return array;
      }
      if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
        IList list = (IList)Activator.CreateInstance(type);
        foreach (JToken item in (JArray)token) {
          list.Add(Read(item, type.GetGenericArguments()[0]));
        }
        return list;
      }
      if (token is JObject data && !type.IsPrimitive && type != typeof(string)) {
        object value = Activator.CreateInstance(type, true);
        foreach (FieldInfo field in Cloner.SerializedFields(type)) {
          if (data.TryGetValue(field.Name, out JToken fieldToken)) {
            field.SetValue(value, Read(fieldToken, field.FieldType));
          }
        }
        return value;
      }
      return token.ToObject(type);
    }
  }

  public class UnityException : Exception {
    public UnityException(string message) : base(message) {
    }
  }
}
