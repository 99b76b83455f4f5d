/*
 * Base class for a menu that has its own Canvas and Camera. Display and Close fire Animator
 * triggers on the menu and all its sub-menus at once, then, after a configured delay, enable or
 * disable the camera and raycaster and call the OnDisplay or OnClose hook. Only one transition
 * coroutine is kept, and it is stopped before a new one starts, so an earlier pending Close cannot
 * undo a later Display, or the reverse. Each Display also raises a per-state counter kept in
 * PlayerPrefs, which PostConstruct loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CanvasScaler))]
[RequireComponent(typeof(GraphicRaycaster))]
public abstract class Menu : View, IMenu {

  [SerializeField]
  private new Camera camera;
  [SerializeField]
  private bool alwaysOnTop = false;
  [SerializeField]
  private float displayDuration;
  [SerializeField]
  private float closeDuration;
  [SerializeField]
  private SubMenu[] subMenus;

  private IEnumerator routine;

  private Animator animator;
  private GraphicRaycaster raycaster;

  private int displayCounter;

  [Inject]
  public IMenuCommand MenuCommand { get; set; }

  public abstract MenuState State { get; }
  /// <summary>
  /// Number of times this menu has been displayed across sessions, as stored in PlayerPrefs.
  /// </summary>
  public int DisplayCounter { get { return displayCounter; } }
  public bool AlwaysOnTop { get { return alwaysOnTop; } }

  void IMenu.Display() {
    IncreaseDisplayCounter();

    if (routine != null) {
      StopCoroutine(routine);
    }

    routine = DisplayRoutine();
    StartCoroutine(routine);

    DisplayAnimator();

    DisplaySubMenus();
  }

  void IMenu.Close() {
    if (routine != null) {
      StopCoroutine(routine);
    }

    routine = CloseRoutine();
    StartCoroutine(routine);

    CloseAnimator();

    CloseSubMenus();
  }

  [PostConstruct]
  public void PostConstruct() {
    InitDisplayCounter();

    if (camera == null) {
      string text = string.Format("Camera not exist for menu with name [{0}]", State);
      Debug.LogError(text, this);
    }
  }

  protected override void Awake() {
    base.Awake();

    FindAnimator();
    FindRayCaster();

    // Runs in Awake so sub-menus know their parent before any Display reaches them.
    SetSubMenus();
  }

  private IEnumerator DisplayRoutine() {
    if (displayDuration > 0) {
      yield return new WaitForSeconds(displayDuration);
    }
    
    camera.enabled = true;
    raycaster.enabled = true;

    OnDisplay();

    // Clearing the field marks that no transition is pending, so the next Display or Close has
    // nothing to stop.
    routine = null;
  }

  private IEnumerator CloseRoutine() {
    if (closeDuration > 0) {
      yield return new WaitForSeconds(closeDuration);
    }

    camera.enabled = false;
    raycaster.enabled = false;

    OnClose();

    routine = null;
  }
  
  /// <summary>
  /// The menu controller calls this to order menu cameras; a higher depth renders on top.
  /// </summary>
  public void SetDepth(int value) {
    camera.depth = value;
  }

  protected virtual void OnDisplay() {}
  protected virtual void OnClose() {}

  protected void DisplayAdditive(MenuState state) {
    MenuCommand.Display(state, false);
  }

  protected void DisplayExclusive(MenuState state) {
    MenuCommand.Display(state, true);
  }

  protected void Close(MenuState state) {
    MenuCommand.Close(state);
  }

  private void DisplaySubMenus() {
    foreach (SubMenu subMenu in subMenus) {
      subMenu.Display();
    }
  }

  private void CloseSubMenus() {
    foreach (SubMenu subMenu in subMenus) {
      subMenu.Close();
    }
  }

  private void FindRayCaster() {
    raycaster = GetComponent<GraphicRaycaster>();
  }

  private void FindAnimator() {
    animator = GetComponent<Animator>();
  }

  private void DisplayAnimator() {
    animator.SetTrigger("Display");
  }

  private void CloseAnimator() {
    animator.SetTrigger("Close");
  }

  private void SetSubMenus() {
    foreach (SubMenu subMenu in subMenus) {
      subMenu.AddParentMenu(this);
    }
  }

  private void InitDisplayCounter() {
    // The key is the state name plus "Counter", so state Main uses "MainCounter"; a missing key is
    // created with the value 0.
    string key = State.ToString() + "Counter";
    if (PlayerPrefs.HasKey(key)) {
      displayCounter = PlayerPrefs.GetInt(key);
    }
    else {
      displayCounter = 0;
      PlayerPrefs.SetInt(key, displayCounter);
    }
  }

  private void IncreaseDisplayCounter() {
    string key = State.ToString() + "Counter";
    ++displayCounter;
    PlayerPrefs.SetInt(key, displayCounter);
  }
}
