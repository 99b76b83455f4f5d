// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component):
// a small in-process replacement that keeps Unity's null rule, lifecycle calls and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    internal bool destroyed;

    public virtual string name { get; set; }

    public static bool operator ==(Object a, Object b) {
      bool aNull = ReferenceEquals(a, null) || a.destroyed;
      bool bNull = ReferenceEquals(b, null) || b.destroyed;
      if (aNull || bNull) {
        return aNull && bNull;
      }
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) {
      return !(a == b);
    }

    public static implicit operator bool(Object o) {
      return o != null;
    }

    public override bool Equals(object other) {
      return other is Object o ? this == o : other == null && destroyed;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override string ToString() {
      return name + " (" + GetType().Name + ")";
    }

    public static void Destroy(Object obj) {
      Engine.DestroyLater(obj);
    }

    public static void DestroyImmediate(Object obj) {
      Engine.DestroyNow(obj);
    }

    public static T Instantiate<T>(T original) where T : Object {
      return (T)Cloner.Clone(original, null);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
      T clone = (T)Cloner.Clone(original, null);
      // The rotation argument is ignored because this stub's Transform keeps no rotation. Unity
      // applies the rotation to the clone.
      Cloner.GameObjectOf(clone).transform.position = position;
      return clone;
    }

  }

  public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool activeSelf_ = true;
    /// <summary>A prefab (asset) lives outside the scene: no lifecycle runs on it.</summary>
    internal bool isAsset;
    internal bool awoken;

    public GameObject() : this("New Game Object") {
    }

    public GameObject(string name) : this(name, false) {
    }

    public GameObject(string name, params Type[] components) : this(name, false) {
      foreach (Type type in components) {
        AddComponent(type);
      }
    }

    internal GameObject(string name, bool asset) {
      this.name = name;
      isAsset = asset;
      // Every new object gets a RectTransform here, unlike Unity, where a plain GameObject gets a
      // Transform.
      components.Add(new RectTransform { gameObject_ = this });
      if (!asset) {
        Engine.Register(this);
        awoken = true;
      }
    }

    public Transform transform { get { return (Transform)components[0]; } }
    public GameObject gameObject { get { return this; } }
    public bool activeSelf { get { return activeSelf_; } }
    public bool activeInHierarchy {
      get {
        return activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
      }
    }

    public void SetActive(bool value) {
      if (activeSelf_ == value) {
        return;
      }
      bool before = activeInHierarchy;
      activeSelf_ = value;
      bool after = activeInHierarchy;
      if (before != after && !isAsset) {
        Engine.ActiveChanged(this, after);
      }
    }

    public T AddComponent<T>() where T : Component {
      return (T)AddComponent(typeof(T));
    }

    public Component AddComponent(Type type) {
      Component component = AddComponentSilently(type);
      if (!isAsset && activeInHierarchy) {
        Engine.Awake(component);
        Engine.Enable(component);
      }
      return component;
    }

    /// <summary>Adds the component and the ones it requires, without lifecycle calls.</summary>
    internal Component AddComponentSilently(Type type) {
      foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true)) {
        foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 }) {
          if (required != null && GetComponent(required) == null) {
            AddComponentSilently(required);
          }
        }
      }
      Component component = (Component)Activator.CreateInstance(type, true);
      component.gameObject_ = this;
      components.Add(component);
      return component;
    }

    public T GetComponent<T>() {
      return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
    }

    public Component GetComponent(Type type) {
      return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
    }

    public T[] GetComponents<T>() {
      return components.Where(c => !c.destroyed).OfType<T>().ToArray();
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
      List<T> result = new List<T>();
      Collect(this, includeInactive, result);
      return result.ToArray();
    }

    private static void Collect<T>(GameObject root, bool includeInactive, List<T> result) {
      if (!includeInactive && !root.activeInHierarchy) {
        return;
      }
      result.AddRange(root.GetComponents<T>());
      foreach (Transform child in root.transform.children.ToArray()) {
        Collect(child.gameObject, includeInactive, result);
      }
    }

    public static GameObject Find(string name) {
      return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>
    /// Unity's SendMessage takes at most one argument and by default logs an error when no
    /// component has the method. This stub passes any number of arguments and says nothing when
    /// nothing answers.
    /// </summary>
    public void SendMessage(string methodName, params object[] args) {
      foreach (Component component in components.ToArray()) {
        Engine.Call(component, methodName, args);
      }
    }
  }

  public class Component : Object {
    internal GameObject gameObject_;

    public GameObject gameObject { get { return gameObject_; } }
    public Transform transform { get { return gameObject_.transform; } }
    public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }

    public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
    public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
    public T[] GetComponents<T>() { return gameObject_.GetComponents<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject_.GetComponentsInChildren<T>(includeInactive); }
  }

  public class Behaviour : Component {
    private bool enabled_ = true;

    public bool enabled {
      get { return enabled_; }
      set {
        if (enabled_ == value) {
          return;
        }
        enabled_ = value;
        if (gameObject_ != null && !gameObject_.isAsset && gameObject_.activeInHierarchy && Engine.IsAwake(this)) {
          if (value) {
            Engine.Enable(this);
          }
          else {
            Engine.Disable(this);
          }
        }
      }
    }

    public bool isActiveAndEnabled { get { return enabled_ && gameObject_.activeInHierarchy; } }
  }

  public class Transform : Component, IEnumerable {
    internal Transform parent_;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 position { get; set; }
    /// <summary>
    /// Local and world position are one value here, so a parent's position never shifts a child. In
    /// Unity the local position is relative to the parent.
    /// </summary>
    public Vector3 localPosition { get { return position; } set { position = value; } }

    public Transform parent { get { return parent_ == null || parent_.destroyed ? null : parent_; } set { SetParent(value); } }
    public int childCount { get { return children.Count; } }

    public void SetParent(Transform value) {
      SetParent(value, true);
    }

    /// <summary>
    /// worldPositionStays is ignored here. Because local and world position are the same value, the
    /// position never changes on reparenting, whereas Unity keeps the local position when the flag
    /// is false.
    /// </summary>
    public void SetParent(Transform value, bool worldPositionStays) {
      bool before = gameObject.activeInHierarchy;
      if (parent_ != null) {
        parent_.children.Remove(this);
      }
      parent_ = value;
      if (value != null) {
        value.children.Add(this);
      }
      bool after = gameObject.activeInHierarchy;
      if (before != after && !gameObject.isAsset) {
        Engine.ActiveChanged(gameObject, after);
      }
    }

    public Transform GetChild(int index) {
      return children[index];
    }

    /// <summary>
    /// For an object with no parent this stub gives 0 and SetSiblingIndex does nothing. Unity
    /// orders root objects within the scene.
    /// </summary>
    public int GetSiblingIndex() {
      return parent_ == null ? 0 : parent_.children.IndexOf(this);
    }

    public void SetSiblingIndex(int index) {
      if (parent_ == null) {
        return;
      }
      parent_.children.Remove(this);
      parent_.children.Insert(Math.Max(0, Math.Min(index, parent_.children.Count)), this);
    }

    public void SetAsFirstSibling() {
      SetSiblingIndex(0);
    }

    /// <summary>
    /// Unity's Transform.Find also follows a slash-separated path down the hierarchy. This stub
    /// compares only the names of direct children.
    /// </summary>
    public Transform Find(string name) {
      foreach (Transform child in children) {
        if (child.name == name) {
          return child;
        }
      }
      return null;
    }

    public Transform FindChild(string name) {
      return Find(name);
    }

    public IEnumerator GetEnumerator() {
      return children.ToList().GetEnumerator();
    }
  }

  public class RectTransform : Transform {
    public Vector2 anchoredPosition { get; set; }
    public Vector2 anchorMin { get; set; }
    public Vector2 anchorMax { get; set; }
  }

  public class ScriptableObject : Object {
    public static T CreateInstance<T>() where T : ScriptableObject {
      // Unity's CreateInstance calls Awake and OnEnable on the new object. This stub only
      // constructs it and sends no messages.
      return (T)Activator.CreateInstance(typeof(T), true);
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public sealed class RequireComponent : Attribute {
    public Type m_Type0;
    public Type m_Type1;
    public Type m_Type2;

    public RequireComponent(Type requiredComponent) {
      m_Type0 = requiredComponent;
    }

    public RequireComponent(Type requiredComponent, Type requiredComponent2) {
      m_Type0 = requiredComponent;
      m_Type1 = requiredComponent2;
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute {
  }

  public class PropertyAttribute : Attribute {
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class HeaderAttribute : PropertyAttribute {
    public readonly string header;

    public HeaderAttribute(string header) {
      this.header = header;
    }
  }

  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class SpaceAttribute : PropertyAttribute {
    public SpaceAttribute() {
    }

    public SpaceAttribute(float height) {
    }
  }

  [AttributeUsage(AttributeTargets.Method)]
  public sealed class ContextMenu : Attribute {
    public ContextMenu(string itemName) {
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class HideInInspector : Attribute {
  }
}
