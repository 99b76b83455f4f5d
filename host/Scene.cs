// The Unity player's part: builds what the game's scene holds (the start object MenuManager with
// its screens and the standing objects), runs frames and passes typed input to the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Scene {
  /// <summary>The length of one frame, in seconds.</summary>
  public const float FrameTime = 1f / 30f;
  /// <summary>The splash screen's time on screen, as the scene sets it.</summary>
  public const float SplashDelay = 2f;

  private static readonly Assembly game = typeof(MenuManager).Assembly;

  /// <summary>The Game screen's views, which stand in the scene beside it.</summary>
  private static readonly Type[] gameViews = {
    typeof(FieldView), typeof(CombatView), typeof(LimitView), typeof(ProgressView), typeof(ExplodeView),
    typeof(WowView), typeof(Assets.Source.Menu.GameMenu.BonusEffectView),
  };

  /// <summary>Objects that stand in the scene from the start; MenuManager instantiates them.</summary>
  private static readonly Type[] standing = new[] {
    typeof(Assets.Source.ApplicationEventController.ApplicationEventManager), typeof(SoundManager),
    typeof(MusicManager), typeof(LocalizedTextHub), typeof(AppsFlyerTrackerCallbacks),
  }.Concat(gameViews).ToArray();

  private readonly TextWriter output;
  private readonly MenuManager manager;
  private readonly GameObject blocker;
  private List<MenuState> shown = new List<MenuState>();
  private bool listening;

  public Scene(TextWriter output) {
    this.output = output;
    Engine.Reset();
    MVCSContext.Reset();
    Debug.Output = output.WriteLine;

    GameObject root = new GameObject("MenuManager");
    root.SetActive(false);
    manager = root.AddComponent<MenuManager>();
    List<Type> screens = game.GetTypes().Where(t => t.IsSubclassOf(typeof(Menu)) && !t.IsAbstract)
      .OrderBy(t => t != typeof(SplashMenu)).ThenBy(t => t.Name).ToList();
    Set("active", true);
    Menu[] menus = screens.Select(t => (Menu)Cloner.Blank(t, t.Name)).ToArray();
    // A screen takes input only once displayed: its raycaster starts off, as in the scene.
    foreach (Menu menu in menus) {
      menu.GetComponent<GraphicRaycaster>().enabled = false;
    }
    Set("menus", menus);
    Set("initialState", MenuState.Splash);
    Set("delay", SplashDelay);
    Set("columns", 1);
    Set("spacing", 10f);
    Set("paths", new string[0]);
    List<Component> tools = standing.Select(t => Cloner.Blank(t, t.Name)).ToList();
    // One overlay over the board and the fight takes the input while either is busy.
    blocker = new GameObject("Blocker");
    blocker.transform.SetParent(root.transform);
    foreach (Component view in tools.Where(t => t is FieldView || t is CombatView)) {
      view.GetType().GetField("blocker", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, blocker);
    }
    Set("prefabs", tools.Select(t => new PrefabObject { Prefab = t.gameObject, RemoveCloneFromName = true }).ToArray());
    root.SetActive(true);
  }

  private void Set(string field, object value) {
    typeof(MenuManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, value);
  }

  /// <summary>The controller bound to the interface, as the game's context made it.</summary>
  public T Get<T>() {
    return ((MVCSContext)manager.context).injectionBinder.GetInstance<T>();
  }

  public void Frame() {
    Engine.Frame(FrameTime);
    if (!listening && manager.context != null) {
      listening = true;
      IMenuListener menus = Get<IMenuListener>();
      menus.onDisplay += ReportScreens;
      menus.onClose += ReportScreens;
      ReportScreens();
    }
  }

  /// <summary>The screens on display, bottom first.</summary>
  public List<MenuState> Screens {
    get {
      object model = typeof(MenuController).GetField("menuModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Get<IMenuData>());
      return ((LinkedList<MenuState>)model.GetType().GetField("states").GetValue(model)).ToList();
    }
  }

  private void ReportScreens() {
    List<MenuState> now = Screens;
    foreach (MenuState state in shown.Except(now)) {
      output.WriteLine("Closed " + state);
    }
    foreach (MenuState state in now.Except(shown)) {
      output.WriteLine("Displayed " + state);
    }
    shown = now;
  }

  public void Wait(float seconds) {
    for (int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3); frames > 0; --frames) {
      Frame();
    }
  }

  /// <summary>Runs one typed command; false on quit.</summary>
  public bool Run(string line) {
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) {
      return true;
    }
    try {
      switch (words[0]) {
        case "quit":
          return false;
        case "wait":
          Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
          break;
        case "show":
          Show();
          break;
        case "tap":
          Tap(words[1], words.Skip(2).ToArray());
          Frame();
          break;
        case "swipe":
          Swipe(int.Parse(words[1]), int.Parse(words[2]), words[3]);
          Frame();
          break;
        case "background":
          Background(float.Parse(words[1], CultureInfo.InvariantCulture));
          break;
        default:
          output.WriteLine("Unknown command: " + words[0]);
          break;
      }
    }
    catch (Exception e) when (e is TargetInvocationException || e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException) {
      output.WriteLine("Error: " + (e.InnerException ?? e).Message);
    }
    return true;
  }

  /// <summary>
  /// Calls the public method on the first (or #n-th) active component of the type, as a button
  /// would, unless the component's screen takes no input (its raycaster is off).
  /// </summary>
  public void Tap(string target, params string[] args) {
    string[] parts = target.Split('.');
    string[] typeParts = parts[0].Split('#');
    int index = typeParts.Length > 1 ? int.Parse(typeParts[1]) : 0;
    MonoBehaviour component = Engine.ActiveBehaviours().Where(b => b.GetType().Name == typeParts[0]).ElementAtOrDefault(index);
    if (component == null) {
      throw new ArgumentException("No active " + parts[0]);
    }
    Menu screen = null;
    for (Transform each = component.transform; each != null && screen == null; each = each.parent) {
      screen = each.GetComponent<Menu>();
    }
    if (screen != null && !screen.GetComponent<GraphicRaycaster>().enabled) {
      output.WriteLine("The " + screen.State + " screen takes no input");
      return;
    }
    MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
      .First(m => m.Name == parts[1] && m.GetParameters().Count(p => p.ParameterType != typeof(PointerEventData)) == args.Length);
    int next = 0;
    object[] values = method.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData) ? new PointerEventData()
      : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[next++])
      : Convert.ChangeType(args[next++], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
    method.Invoke(component, values);
  }

  /// <summary>
  /// Drags from the board cell at column x, row y through its slot's pointer handlers, unless a
  /// screen covers the Game screen or the board is blocked.
  /// </summary>
  public void Swipe(int x, int y, string direction) {
    if (Screens.LastOrDefault() != MenuState.Game) {
      output.WriteLine("The board is covered by " + Screens.LastOrDefault());
      return;
    }
    if (blocker.activeSelf) {
      output.WriteLine("The board is blocked");
      return;
    }
    UISlot slot = Engine.ActiveBehaviours().OfType<UISlot>().First(s => s.position.x == x && s.position.y == y);
    Vector2 delta = direction == "left" ? new Vector2(-1, 0) : direction == "right" ? new Vector2(1, 0)
      : direction == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
    slot.OnPointerDown(new PointerEventData());
    slot.OnPointerExit(new PointerEventData { delta = delta });
    slot.OnPointerUp(new PointerEventData());
  }

  public void Background(float seconds) {
    Engine.Pause(true);
    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
    Engine.Pause(false);
    Frame();
  }

  /// <summary>
  /// Every displayed screen with the values of its texts and sliders; the Game screen's standing
  /// views count as part of it.
  /// </summary>
  public List<string> Values() {
    List<string> lines = new List<string>();
    foreach (Menu menu in Engine.ActiveBehaviours().OfType<Menu>().Where(m => Screens.Contains(m.State))) {
      AddValues(lines, menu.State.ToString(), menu);
      if (menu.State == MenuState.Game) {
        foreach (MonoBehaviour view in Engine.ActiveBehaviours().Where(b => gameViews.Contains(b.GetType()))) {
          AddValues(lines, "Game/" + view.name, view);
        }
      }
    }
    return lines;
  }

  private static void AddValues(List<string> lines, string prefix, Component root) {
    foreach (Text text in root.GetComponentsInChildren<Text>()) {
      lines.Add(prefix + "/" + PathOf(text.transform, root.transform) + ": " + text.text);
    }
    foreach (Slider slider in root.GetComponentsInChildren<Slider>()) {
      lines.Add(prefix + "/" + PathOf(slider.transform, root.transform) + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
    }
  }

  private void Show() {
    output.WriteLine("Screens: " + string.Join(", ", Screens));
    Values().ForEach(output.WriteLine);
    if (Screens.Contains(MenuState.Game)) {
      Get<IFieldCommand>().PrintField();
    }
  }

  private static string PathOf(Transform transform, Transform root) {
    return transform == root || transform.parent == null ? "" : (transform.parent == root ? "" : PathOf(transform.parent, root) + "/") + transform.name;
  }
}
