// Stand-in for StrangeIoC: a small injection container with the members the game calls.
// MVCSContext.Start maps the bindings, then injects the context view. A singleton binding makes
// one lazy instance, shared by all its interfaces and stored before its own properties are
// injected, so controllers can inject each other. Views are injected when they start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;

[AttributeUsage(AttributeTargets.Property)]
public sealed class Inject : Attribute {
}

[AttributeUsage(AttributeTargets.Method)]
public sealed class PostConstruct : Attribute {
}

namespace strange.extensions.context.api {
  public interface IContext {
    IContext Start();
  }
}

namespace strange.extensions.injector.impl {
  public class InjectionException : Exception {
    public InjectionException(string message) : base(message) {
    }
  }

  public class InjectionBinding {
    internal readonly List<Type> keys = new List<Type>();
    internal Type value;
    internal bool singleton;
    internal object instance;

    public InjectionBinding Bind<T>() {
      keys.Add(typeof(T));
      return this;
    }

    public InjectionBinding To<T>() {
      value = typeof(T);
      return this;
    }

    public InjectionBinding ToSingleton() {
      singleton = true;
      return this;
    }
  }

  public class Injector {
    private readonly InjectionBinder binder;

    internal Injector(InjectionBinder binder) {
      this.binder = binder;
    }

    /// <summary>
    /// Sets every [Inject] public property (a property hidden by a subclass's is skipped), then
    /// calls every [PostConstruct] method, base class first.
    /// </summary>
    public object Inject(object target, bool attemptConstructorInjection) {
      List<Type> chain = new List<Type>();
      for (Type type = target.GetType(); type != null; type = type.BaseType) {
        chain.Insert(0, type);
      }
      HashSet<string> seen = new HashSet<string>();
      foreach (Type type in Enumerable.Reverse(chain)) {
        foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
          if (seen.Add(property.Name) && property.IsDefined(typeof(Inject), true)) {
            property.SetValue(target, binder.GetInstance(property.PropertyType));
          }
        }
      }
      HashSet<MethodInfo> called = new HashSet<MethodInfo>();
      foreach (Type type in chain) {
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
          if (method.IsDefined(typeof(PostConstruct), true) && called.Add(method.GetBaseDefinition())) {
            try {
              method.Invoke(target, null);
            }
            catch (TargetInvocationException e) {
              System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
          }
        }
      }
      return target;
    }
  }

  public class InjectionBinder {
    private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();
    private readonly List<InjectionBinding> pending = new List<InjectionBinding>();

    public InjectionBinder() {
      injector = new Injector(this);
    }

    public Injector injector { get; }

    public InjectionBinding Bind<T>() {
      InjectionBinding binding = new InjectionBinding();
      pending.Add(binding);
      return binding.Bind<T>();
    }

    public T GetInstance<T>() {
      return (T)GetInstance(typeof(T));
    }

    public object GetInstance(Type key) {
      foreach (InjectionBinding binding in pending) {
        foreach (Type bound in binding.keys) {
          bindings[bound] = binding;
        }
      }
      pending.Clear();
      if (!bindings.TryGetValue(key, out InjectionBinding found)) {
        throw new InjectionException("No binding for " + key.FullName);
      }
      if (found.singleton && found.instance != null) {
        return found.instance;
      }
      // The instance is made with its parameterless constructor, private or not, so the
      // attemptConstructorInjection flag has no effect; StrangeIoC can inject constructor
      // arguments instead.
      object instance = Activator.CreateInstance(found.value, true);
      if (found.singleton) {
        found.instance = instance;
      }
      return injector.Inject(instance, false);
    }
  }
}

namespace strange.extensions.context.impl {
  public class ContextView : strange.extensions.mediation.impl.View {
    public IContext context;
  }

  public class MVCSContext : IContext {
    private static readonly List<MVCSContext> contexts = new List<MVCSContext>();

    public MVCSContext(MonoBehaviour view, bool autoMapping) {
      contextView = view;
      contexts.Add(this);
    }

    /// <summary>The first context built, which takes views that have no context view above them.</summary>
    public static MVCSContext firstContext { get { return contexts.FirstOrDefault(); } }

    /// <summary>Forgets every context, for a new run of the player.</summary>
    public static void Reset() {
      contexts.Clear();
    }

    public MonoBehaviour contextView { get; }
    public InjectionBinder injectionBinder { get; } = new InjectionBinder();

    public IContext Start() {
      // Only the bindings are mapped and the context view injected; StrangeIoC's Start also calls
      // postBindings and can launch the context.
      mapBindings();
      injectionBinder.injector.Inject(contextView, false);
      return this;
    }

    protected virtual void mapBindings() {
    }

    internal static MVCSContext Of(Transform transform) {
      for (Transform t = transform; t != null; t = t.parent) {
        ContextView view = t.GetComponent<ContextView>();
        if (view != null && view.context is MVCSContext context) {
          return context;
        }
      }
      return firstContext;
    }
  }
}

namespace strange.extensions.mediation.impl {
  public class View : MonoBehaviour {
    public bool registeredWithContext { get; private set; }

    protected virtual void Awake() {
    }

    protected virtual void OnDestroy() {
    }

    /// <summary>Injected by the context of the context view above, else by the first context.</summary>
    protected virtual void Start() {
      if (registeredWithContext) {
        return;
      }
      MVCSContext context = MVCSContext.Of(transform);
      if (context != null) {
        registeredWithContext = true;
        context.injectionBinder.injector.Inject(this, false);
      }
    }
  }
}
