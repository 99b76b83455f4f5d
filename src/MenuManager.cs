/*
 * Scene root that, when active is set, starts the game context. Its PostConstruct creates the tool
 * prefabs, then instantiates the menu prefabs under itself one per frame, laid out in a grid and
 * each registered with the menu command. At the same time it shows the initial menu and switches
 * to Main after a delay. The remaining public methods are editor helpers that find, lay out or
 * destroy child menus.
 */
using System.Collections;
using UnityEngine;
using strange.extensions.context.impl;

[System.Serializable]
public class PrefabObject {
  public GameObject Prefab;
  public bool RemoveCloneFromName;
}

public class MenuManager : ContextView {

  [SerializeField]
  private string[] paths;

  [SerializeField, Header("Composition")]
  private bool active;

  [SerializeField, Header("Prefabs")]
  private PrefabObject[] prefabs;

  [SerializeField, Header("Menu")]
  private Menu[] menus;
  [SerializeField]
  private MenuState initialState;
  [SerializeField]
  private float delay;

  [SerializeField, Header("Grid")]
  private int columns;
  [SerializeField]
  private float spacing;

  [Inject]
  public IMenuCommand MenuCommand { get; set; }

  [Inject]
  public IStatisticsCommand StatisticsCommand { get; set; }

  [Inject]
  public ILocationData LocationData { get; set; }
  [Inject]
  public IBestScoreData BestScoreData { get; set; }
  [Inject]
  public IAchievementData AchievementData { get; set; }

  private void Start() {
    if (active == true) {
      // Caps the frame rate at 60 and keeps the game running when the application loses focus.
      Application.targetFrameRate = 60;
      Application.runInBackground = true;

      context = new GameContext(this, true);
      context.Start();
    }
  }

  [PostConstruct]
  public void PostConstruct() {
    LoadTools();

    IEnumerator load = Load();
    IEnumerator menu = MenuRoutine();

    // StartCoroutine runs Load up to its first yield right away, so only menus[0] is registered
    // when MenuRoutine first calls DisplayExclusive; MenuController skips states it has not
    // registered.
    StartCoroutine(load);
    StartCoroutine(menu);
  }

  private IEnumerator FastLoad() {
    int lenght = paths.Length;
    for (int i = 0; i < lenght; ++i) {
      string path = paths[i];
      Menu menuPrefab = Resources.Load<Menu>(path);
      Menu menu = Instantiate<Menu>(menuPrefab);
      menu.transform.SetParent(transform, false);
      menu.transform.position = new Vector3((i % columns) * spacing, -(i / columns) * spacing);

      MenuCommand.RegisterMenu(menu.State, menu);

      yield return null;
    }
  }

  private IEnumerator Load() {
    int lenght = menus.Length;
    for (int i = 0; i < lenght; ++i) {
      Menu menuPrefab = menus[i];
      Menu menu = Instantiate<Menu>(menuPrefab);
      menu.transform.SetParent(transform, false);
      // Places the menu in a grid slot from its index: with columns 3 and spacing 10, i = 4 goes
      // to (10, -10), which is column 1 of row 1, rows running downward.
      menu.transform.position = new Vector3((i % columns) * spacing, -(i / columns) * spacing);

      MenuCommand.RegisterMenu(menu.State, menu);

      yield return null;
    }
  }

  private void LoadTools() {
    foreach (PrefabObject prefab in prefabs) {
      GameObject tool = Instantiate<GameObject>(prefab.Prefab);
      if (prefab.RemoveCloneFromName) {
        tool.name = prefab.Prefab.name;
      }
    }
  }

  public void DisplayAdditive(MenuState state) {
    MenuCommand.Display(state, false);
  }

  public void DisplayExclusive(MenuState state) {
    MenuCommand.Display(state, true);
  }

  public void Close(MenuState state) {
    MenuCommand.Close(state);
  }

  private IEnumerator MenuRoutine() {
    DisplayExclusive(initialState);

    // The initial menu stays for delay seconds, then Main replaces it exclusively.
    yield return new WaitForSeconds(delay);

    DisplayExclusive(MenuState.Main);
  }

  // EDITOR

  public Menu[] GetMenus() {
    return menus;
  }

  public Menu GetMenu(MenuState state) {
    // Searches the children of this object, not the menus array, so it finds only menus already
    // instantiated here.
    foreach (Transform child in transform) {
      Menu menu = child.GetComponent<Menu>();
      if (menu.State == state) {
        return menu;
      }
    }

    return null;
  }

  public void Instantiate() {
  }

  public void Instantiate(Menu menuPrefab) {
  }

  public void Reposition() {
    int count = transform.childCount;
    for (int i = 0; i < count; ++i) {
      Transform child = transform.GetChild(i);
      // Uses the same grid formula as Load, with the child's sibling index taking the place of the
      // array index.
      child.position = new Vector3((i % columns) * spacing, -(i / columns) * spacing);
    }
  }

  public void Register() {
  }

  public void Apply() {
  }

  public void Remove() {
    // Always takes child 0, because DestroyImmediate removes it at once and the remaining children
    // shift down until none are left.
    while (transform.childCount > 0) {
      Transform child = transform.GetChild(0);
      DestroyImmediate(child.gameObject);
    }
  }

  public void Remove(MenuState state) {
    foreach (Transform child in transform) {
      Menu menu = child.GetComponent<Menu>();
      if (menu != null && menu.State == state) {
        DestroyImmediate(child.gameObject);
      }
    }
  }
}
