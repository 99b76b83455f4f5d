// Stand-in for the Unity player loop: lifecycle messages (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy, OnApplicationPause), coroutines and end-of-frame destruction.
// The host drives it one frame at a time through Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public static class Engine {
    private static readonly List<GameObject> scene = new List<GameObject>();
    private static readonly HashSet<Component> awake = new HashSet<Component>();
    private static readonly HashSet<Component> started = new HashSet<Component>();
    private static readonly List<Object> pendingDestroy = new List<Object>();
    private static readonly List<Action> posted = new List<Action>();

    /// <summary>Runs the action in the next frame, before Update (an answer from outside the game).</summary>
    public static void Post(Action action) {
      posted.Add(action);
    }

    /// <summary>Raised by Reset, so that outside services forget the previous run too.</summary>
    public static event Action Resetting = delegate { };

    /// <summary>Forgets every object, the clock and the time scale: a new run of the player.</summary>
    public static void Reset() {
      Resetting();
      scene.Clear();
      awake.Clear();
      started.Clear();
      pendingDestroy.Clear();
      posted.Clear();
      Time.Reset();
    }

    internal static void Register(GameObject gameObject) {
      scene.Add(gameObject);
    }

    internal static IEnumerable<GameObject> SceneObjects() {
      return scene.Where(g => !g.destroyed).ToList();
    }

    internal static bool IsAwake(Component component) {
      return awake.Contains(component);
    }

    /// <summary>Runs one frame of the given real length: Start, Update, coroutines, destruction.</summary>
    public static void Frame(float deltaTime) {
      Time.Advance(deltaTime);
      List<Action> actions = posted.ToList();
      posted.Clear();
      foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
        if (!started.Contains(behaviour) && IsLive(behaviour)) {
          started.Add(behaviour);
          Call(behaviour, "Start");
        }
      }
      actions.ForEach(action => action());
      foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
        if (started.Contains(behaviour) && IsLive(behaviour)) {
          Call(behaviour, "Update");
        }
      }
      foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
        if (IsLive(behaviour)) {
          behaviour.StepCoroutines();
        }
      }
      FlushDestroyed();
    }

    /// <summary>Sends OnApplicationPause(paused) to every active behaviour.</summary>
    public static void Pause(bool paused) {
      foreach (MonoBehaviour behaviour in ActiveBehaviours()) {
        Call(behaviour, "OnApplicationPause", paused);
      }
    }

    /// <summary>Every enabled behaviour on an active object in the scene, in creation order.</summary>
    public static List<MonoBehaviour> ActiveBehaviours() {
      return scene.Where(g => !g.destroyed && g.activeInHierarchy)
        .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(IsLive).ToList();
    }

    private static bool IsLive(MonoBehaviour behaviour) {
      return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }

    internal static void Awake(Component component) {
      if (awake.Add(component)) {
        Call(component, "Awake");
      }
    }

    internal static void Enable(Component component) {
      if (component is Behaviour behaviour && behaviour.enabled) {
        Call(component, "OnEnable");
      }
    }

    internal static void Disable(Component component) {
      if (component is MonoBehaviour behaviour) {
        // Unlike Unity, this stub stops a behaviour's coroutines even when only its enabled flag
        // is cleared. Unity keeps a disabled behaviour's coroutines running and stops them only
        // when its object is deactivated or it is destroyed.
        behaviour.StopAllCoroutines();
      }
      if (component is Behaviour b && b.enabled) {
        Call(component, "OnDisable");
      }
    }

    /// <summary>Awake and OnEnable, or OnDisable, for a tree whose active state changed.</summary>
    internal static void ActiveChanged(GameObject root, bool active) {
      List<GameObject> tree = new List<GameObject>();
      Walk(root, tree);
      foreach (GameObject gameObject in tree) {
        if (active != gameObject.activeInHierarchy) {
          continue;
        }
        foreach (Component component in gameObject.components.ToArray()) {
          if (active) {
            Awake(component);
            Enable(component);
          }
          else {
            Disable(component);
          }
        }
      }
    }

    /// <summary>Awake then OnEnable for every component of a new active tree (Instantiate).</summary>
    internal static void Created(GameObject root) {
      List<GameObject> tree = new List<GameObject>();
      Walk(root, tree);
      tree.ForEach(Register);
      ActiveChanged(root, true);
    }

    private static void Walk(GameObject root, List<GameObject> tree) {
      tree.Add(root);
      foreach (Transform child in root.transform.children.ToArray()) {
        Walk(child.gameObject, tree);
      }
    }

    internal static void DestroyLater(Object obj) {
      if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) {
        pendingDestroy.Add(obj);
      }
    }

    private static void FlushDestroyed() {
      List<Object> list = pendingDestroy.ToList();
      pendingDestroy.Clear();
      foreach (Object obj in list) {
        DestroyNow(obj);
      }
    }

    internal static void DestroyNow(Object obj) {
      if (ReferenceEquals(obj, null) || obj.destroyed) {
        return;
      }
      if (obj is GameObject gameObject) {
        List<GameObject> tree = new List<GameObject>();
        Walk(gameObject, tree);
        foreach (GameObject g in tree) {
          foreach (Component component in g.components.ToArray()) {
            Dispose(component);
          }
        }
        gameObject.transform.SetParent(null);
        foreach (GameObject g in tree) {
          g.destroyed = true;
          scene.Remove(g);
        }
      }
      else if (obj is Component component) {
        Dispose(component);
        component.gameObject.components.Remove(component);
      }
      else {
        obj.destroyed = true;
      }
    }

    /// <summary>OnDisable (on an active object) and OnDestroy (once awake), then marks it destroyed.</summary>
    private static void Dispose(Component component) {
      if (component.gameObject.activeInHierarchy) {
        Disable(component);
      }
      if (awake.Contains(component)) {
        Call(component, "OnDestroy");
      }
      component.destroyed = true;
    }

    /// <summary>
    /// Calls the message the way the engine does: the most derived method of that name, private
    /// ones too, so a private method in a subclass hides the base class's.
    /// </summary>
    internal static void Call(object target, string method, params object[] args) {
      for (Type type = target.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType) {
        MethodInfo info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
          .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
        if (info != null) {
          try {
            object result = info.Invoke(target, args);
            if (result is IEnumerator routine && target is MonoBehaviour behaviour) {
              behaviour.StartCoroutine(routine);
            }
          }
          catch (TargetInvocationException e) {
            Debug.LogException(e.InnerException);
          }
          return;
        }
      }
    }
  }

  public class MonoBehaviour : Behaviour {
    private readonly List<Coroutine> coroutines = new List<Coroutine>();

    public Coroutine StartCoroutine(IEnumerator routine) {
      return StartCoroutine(routine, null);
    }

    public Coroutine StartCoroutine(string methodName) {
      MethodInfo info = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      return StartCoroutine((IEnumerator)info.Invoke(this, null), methodName);
    }

    /// <summary>
    /// Unlike Unity, this stub starts and steps the routine at once even when the object is
    /// inactive. Unity refuses to start a coroutine on an inactive object and logs an error
    /// instead.
    /// </summary>
    private Coroutine StartCoroutine(IEnumerator routine, string methodName) {
      Coroutine coroutine = new Coroutine(routine, methodName);
      coroutines.Add(coroutine);
      coroutine.Step(this);
      return coroutine;
    }

    public void StopCoroutine(IEnumerator routine) {
      coroutines.Where(c => c.Root == routine).ToList().ForEach(c => c.Stop(coroutines));
    }

    public void StopCoroutine(Coroutine routine) {
      if (routine != null) {
        routine.Stop(coroutines);
      }
    }

    public void StopCoroutine(string methodName) {
      coroutines.Where(c => c.MethodName == methodName).ToList().ForEach(c => c.Stop(coroutines));
    }

    public void StopAllCoroutines() {
      coroutines.ToList().ForEach(c => c.Stop(coroutines));
    }

    internal void StepCoroutines() {
      foreach (Coroutine coroutine in coroutines.ToList()) {
        if (!coroutine.Done && coroutines.Contains(coroutine) && coroutine.Ready()) {
          coroutine.Step(this);
        }
      }
    }

    internal void Finished(Coroutine coroutine) {
      coroutines.Remove(coroutine);
    }

  }

  public class YieldInstruction {
  }

  public class WaitForSeconds : YieldInstruction {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) {
      this.seconds = seconds;
    }
  }

  /// <summary>A running routine: a stack of nested enumerators and what the top one waits for.</summary>
  public sealed class Coroutine : YieldInstruction {
    private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    private float resumeAt;
    private int resumeFrame;
    private Coroutine waitFor;
    private AsyncOperation waitOperation;

    internal Coroutine(IEnumerator routine, string methodName) {
      Root = routine;
      MethodName = methodName;
      stack.Push(routine);
    }

    internal IEnumerator Root { get; }
    internal string MethodName { get; }
    internal bool Done { get; private set; }

    internal bool Ready() {
      if (waitFor != null && !waitFor.Done) {
        return false;
      }
      if (waitOperation != null && !waitOperation.isDone) {
        return false;
      }
      return Time.frameCount > resumeFrame && Time.time >= resumeAt;
    }

    internal void Stop(List<Coroutine> owner) {
      Done = true;
      owner.Remove(this);
    }

    internal void Step(MonoBehaviour owner) {
      waitFor = null;
      waitOperation = null;
      resumeAt = 0;
      while (!Done) {
        IEnumerator top = stack.Peek();
        bool moved;
        try {
          moved = top.MoveNext();
        }
        catch (Exception e) {
          Debug.LogException(e);
          moved = false;
          stack.Clear();
        }
        if (Done) {
          return;
        }
        if (!moved) {
          if (stack.Count > 0) {
            stack.Pop();
          }
          if (stack.Count == 0) {
            Done = true;
            owner.Finished(this);
            return;
          }
          continue;
        }
        object current = top.Current;
        resumeFrame = Time.frameCount;
        if (current is IEnumerator nested) {
          stack.Push(nested);
          continue;
        }
        if (current is WaitForSeconds wait) {
          resumeAt = Time.time + wait.seconds;
        }
        else if (current is Coroutine other) {
          waitFor = other;
        }
        else if (current is AsyncOperation operation) {
          waitOperation = operation;
        }
        return;
      }
    }
  }
}
