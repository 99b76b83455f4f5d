// Stand-in for Unity's Instantiate and prefab serialization: copies a GameObject tree with the
// serialized fields of its components (references into the tree point at the clones), and makes
// blank prefabs for missing art (a component with every Unity-object field filled by a blank).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine {
  public static class Cloner {
    /// <summary>How many blank elements a serialized list of Unity objects gets.</summary>
    public const int BlankListLength = 3;
    private const int BlankDepth = 4;

    private static Type TypeNamed(string name) {
      return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
    }

    internal static GameObject GameObjectOf(Object obj) {
      return obj is GameObject g ? g : ((Component)obj).gameObject;
    }

    internal static Object Clone(Object original, Transform parent) {
      if (!(original is GameObject) && !(original is Component)) {
        Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
        Dictionary<object, object> none = new Dictionary<object, object>();
        CopyFields(original, copy, none);
        copy.name = original.name + "(Clone)";
        return copy;
      }
      GameObject source = GameObjectOf(original);
      Dictionary<object, object> map = new Dictionary<object, object>();
      GameObject clone = CopyTree(source, map);
      foreach (KeyValuePair<object, object> pair in map.ToList()) {
        if (pair.Key is Component from && !(from is Transform)) {
          CopyFields(from, pair.Value, map);
        }
      }
      clone.name = source.name + "(Clone)";
      if (parent != null) {
        clone.transform.SetParent(parent, false);
      }
      Engine.Created(clone);
      return (Object)map[original];
    }

    private static GameObject CopyTree(GameObject source, Dictionary<object, object> map) {
      GameObject clone = new GameObject(source.name, true);
      clone.activeSelf_ = source.activeSelf_;
      map[source] = clone;
      map[source.transform] = clone.transform;
      // Only the position is copied here; Unity's clone also keeps the rotation and scale of the
      // original.
      clone.transform.position = source.transform.position;
      foreach (Component component in source.components.Skip(1)) {
        Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
        copy.gameObject_ = clone;
        clone.components.Add(copy);
        map[component] = copy;
      }
      foreach (Transform child in source.transform.children) {
        GameObject childClone = CopyTree(child.gameObject, map);
        childClone.transform.parent_ = clone.transform;
        clone.transform.children.Add(childClone.transform);
      }
      clone.isAsset = false;
      return clone;
    }

    internal static IEnumerable<FieldInfo> SerializedFields(Type type) {
      for (; type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType) {
        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
          if (field.IsInitOnly || field.IsNotSerialized) {
            continue;
          }
          if (field.IsPublic || field.IsDefined(typeof(SerializeField))) {
            yield return field;
          }
        }
      }
    }

    private static void CopyFields(object from, object to, Dictionary<object, object> map) {
      foreach (FieldInfo field in SerializedFields(from.GetType())) {
        field.SetValue(to, CopyValue(field.GetValue(from), map));
      }
      if (from is Behaviour b) {
        ((Behaviour)to).enabled = b.enabled;
      }
    }

    private static object CopyValue(object value, Dictionary<object, object> map) {
      // A null field stays null here. Unity's serialization gives the clone an empty array or
      // list, or a new instance of a [Serializable] class, in place of null.
      if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) {
        return value;
      }
      if (value is Object obj) {
        return map.TryGetValue(obj, out object mapped) ? mapped : obj;
      }
      if (value is Array array) {
        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
        for (int i = 0; i < array.Length; ++i) {
          copy.SetValue(CopyValue(array.GetValue(i), map), i);
        }
        return copy;
      }
      if (value is IList list && value.GetType().IsGenericType) {
        IList copy = (IList)Activator.CreateInstance(value.GetType());
        foreach (object item in list) {
          copy.Add(CopyValue(item, map));
        }
        return copy;
      }
      if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().IsValueType) {
        object copy = Activator.CreateInstance(value.GetType(), true);
        CopyFields(value, copy, map);
        return copy;
      }
      // Any other value, such as a Dictionary or HashSet in a public field, is shared by reference
      // between the original and the clone. Unity does not serialize such fields, so its clone
      // keeps what the constructor gives.
      return value;
    }

    /// <summary>
    /// A blank prefab of the component type: the component, the ones it requires, the values of
    /// the data (by default the view's own data under Resources/Prefabs; "$position" places it),
    /// and each other serialized Unity-object field filled with a blank named after the field.
    /// </summary>
    public static Component Blank(Type type, string name, JObject data = null) {
      return Blank(type, name, 0, data);
    }

    private static Component Blank(Type type, string name, int depth, JObject data = null) {
      GameObject gameObject = new GameObject(name, true);
      Component component = gameObject.AddComponentSilently(type);
      data = data ?? Resources.Data("Prefabs/" + type.Name);
      if (data != null) {
        foreach (JToken other in data["$components"] ?? new JArray()) {
          gameObject.AddComponentSilently(TypeNamed((string)other));
        }
        if (data["$position"] != null) {
          gameObject.transform.position = data["$position"].ToObject<Vector3>();
        }
        Apply(component, data);
      }
      foreach (Component each in gameObject.components.ToList()) {
        FillBlanks(each, depth);
      }
      // A list element whose data names a "$parent" (a path of names under this blank) stands
      // there once the blanks are filled, as the pages of a scroll stand under its content.
      foreach (JProperty property in data?.Properties().Where(p => p.Value is JArray) ?? Enumerable.Empty<JProperty>()) {
        JArray items = (JArray)property.Value;
        for (int i = 0; i < items.Count; ++i) {
          if (items[i] is JObject item && item["$parent"] != null) {
            Transform parent = ((string)item["$parent"]).Split('/').Aggregate(gameObject.transform, (at, name) => at.Find(name));
            gameObject.transform.Find(property.Name + i).SetParent(parent, false);
          }
        }
      }
      return component;
    }

    private static void FillBlanks(object target, int depth) {
      GameObject owner = (target as Component)?.gameObject;
      foreach (FieldInfo field in SerializedFields(target.GetType())) {
        Type type = field.FieldType;
        if (field.GetValue(target) != null && !(field.GetValue(target) is Array a && a.Length == 0)) {
          continue;
        }
        if (type == typeof(string)) {
          field.SetValue(target, "");
        }
        else if (type.IsArray && !typeof(Object).IsAssignableFrom(type.GetElementType()) || type.IsArray && type.GetElementType().IsAbstract) {
          field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
        }
        else if (type.IsArray) {
          Array array = Array.CreateInstance(type.GetElementType(), BlankListLength);
          for (int i = 0; i < BlankListLength; ++i) {
            array.SetValue(BlankValue(type.GetElementType(), field.Name + i, owner, depth), i);
          }
          field.SetValue(target, array);
        }
        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0])) {
          IList list = (IList)Activator.CreateInstance(type);
          for (int i = 0; i < BlankListLength; ++i) {
            list.Add(BlankValue(type.GetGenericArguments()[0], field.Name + i, owner, depth));
          }
          field.SetValue(target, list);
        }
        else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
          field.SetValue(target, Activator.CreateInstance(type));
        }
        else if (typeof(Object).IsAssignableFrom(type)) {
          // A field named ...Prefab refers to an asset, whose blank stands outside the tree.
          field.SetValue(target, BlankValue(type, field.Name, field.Name.EndsWith("Prefab") ? null : owner, depth));
        }
        else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && depth < BlankDepth && type.GetConstructor(Type.EmptyTypes) != null) {
          object value = Activator.CreateInstance(type);
          FillBlanks(value, depth + 1);
          field.SetValue(target, value);
        }
      }
    }

    private static object BlankValue(Type type, string name, GameObject owner, int depth) {
      if (depth >= BlankDepth || type.IsAbstract) {
        return null;
      }
      if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
        bool plain = type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type);
        GameObject child = plain ? new GameObject(name, true) : Blank(type, name, depth + 1).gameObject;
        if (owner != null) {
          child.transform.parent_ = owner.transform;
          owner.transform.children.Add(child.transform);
        }
        return type == typeof(GameObject) ? (object)child : child.GetComponent(type);
      }
      Object blank = (Object)Activator.CreateInstance(type, true);
      blank.name = name;
      return blank;
    }

    /// <summary>
    /// Sets the serialized values that a prefab's data file holds, by field name. A list of
    /// components given as a list of objects gets that many blank children, each with its values.
    /// </summary>
    private static void Apply(Component target, JObject data) {
      foreach (JProperty property in data.Properties()) {
        FieldInfo field = SerializedFields(target.GetType()).FirstOrDefault(f => f.Name == property.Name);
        if (field == null) {
          continue;
        }
        bool isList = field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>);
        Type element = isList ? field.FieldType.GetGenericArguments()[0] : field.FieldType.GetElementType();
        if (element != null && typeof(Object).IsAssignableFrom(element) && property.Value is JArray items) {
          IList list = isList ? (IList)Activator.CreateInstance(field.FieldType) : Array.CreateInstance(element, items.Count);
          for (int i = 0; i < items.Count; ++i) {
            // An element may name its own type ("$type"), for a list of an abstract type.
            Type type = items[i]["$type"] != null ? TypeNamed((string)items[i]["$type"]) : element;
            GameObject child = element == typeof(GameObject) ? new GameObject(field.Name + i, true) : Blank(type, field.Name + i, 1, (JObject)items[i]).gameObject;
            child.transform.parent_ = target.transform;
            target.transform.children.Add(child.transform);
            object value = element == typeof(GameObject) ? (object)child : child.GetComponent(type);
            if (isList) {
              list.Add(value);
            }
            else {
              list[i] = value;
            }
          }
          field.SetValue(target, list);
        }
        else if (!typeof(Object).IsAssignableFrom(field.FieldType)) {
          field.SetValue(target, property.Value.ToObject(field.FieldType));
        }
      }
    }
  }
}
