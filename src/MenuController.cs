/// <summary>
/// Keeps the open menus as a linked list whose last entry is the top. Display opens a registered
/// menu and moves its state to the top, first closing every open menu when exclude is true. Close
/// closes a menu and removes its state. Both then reassign camera depths and raise onDisplay or
/// onClose. Requests for states never passed to RegisterMenu are ignored, and PostConstruct must
/// run before any other call because it creates the model.
/// </summary>
public class MenuController : IMenuData, IMenuCommand, IMenuListener {
  private MenuModel menuModel;

  private GameDelegate _OnDisplay = delegate {};
  private GameDelegate _OnClose = delegate {};

  public event GameDelegate onDisplay {
    add { _OnDisplay += value; }
    remove { _OnDisplay -= value; }
  }

  public event GameDelegate onClose {
    add { _OnClose += value; }
    remove { _OnClose -= value; }
  }

  [PostConstruct]
  public void PostConstruct() {
    Load();
  }

  private void Load() {
    menuModel = new MenuModel();
  }

  public void RegisterMenu(MenuState state, IMenu menu) {
    menuModel.menus[state] = menu;
  }

  public void Display(MenuState state, bool exclude) {
    bool check = CheckState(state);
    if (check) {
      // When exclude is true, CloseAll then overwrites this with the old top, or with Splash if
      // the stack is empty.
      menuModel.prevState = menuModel.states.Count > 0 ? menuModel.states.Last.Value : state;

      if (exclude) {
        CloseAll();
      }

      IMenu menu = GetMenu(state);
      menu.Display();
      PushState(state);

      _OnDisplay();
    }
  }

  public void Close(MenuState state) {
    bool check = CheckState(state);
    if (check) {
      IMenu menu = GetMenu(state);
      menu.Close();
      PopState(state);

      _OnClose();
    }
  }

  public MenuState GetPrevState() {
    return menuModel.prevState;
  }

  public MenuState GetState() {
    if (menuModel.states.Count > 0) {
      return menuModel.states.Last.Value;
    }

    return MenuState.Splash;
  }

  private void CloseAll() {
    foreach (MenuState state in menuModel.states) {
      IMenu menu = GetMenu(state);
      menu.Close();
    }
    
    menuModel.prevState = menuModel.states.Count > 0 ? menuModel.states.Last.Value : MenuState.Splash;
    menuModel.states.Clear();

    _OnClose();
  }

  private void RefreshDepth() {
    int depth = 0;

    foreach (MenuState state in menuModel.states) {
      IMenu menu = GetMenu(state);
      // An always-on-top menu gets the stack size added to its index: for stack A, B, C with B
      // always on top, the depths are 0, 4 and 2.
      int alwaysOnTop = menu.AlwaysOnTop ? menuModel.states.Count : 0;
      menu.SetDepth(depth + alwaysOnTop);
      ++depth;
    }
  }

  private bool CheckState(MenuState state) {
    return menuModel.menus.ContainsKey(state);
  }

  private IMenu GetMenu(MenuState state) {
    if (menuModel.menus.ContainsKey(state)) {
      return menuModel.menus[state];
    }

    return null;
  }

  private void PopState(MenuState state) {
    if (menuModel.states.Contains(state)) {
      menuModel.states.Remove(state);
      menuModel.prevState = state;
    }

    RefreshDepth();
  }

  private void PushState(MenuState state) {
    // Removing the state first keeps each state in the list at most once, so displaying a menu
    // that is already open just moves it to the top.
    menuModel.states.Remove(state);
    menuModel.states.AddLast(state);

    RefreshDepth();
  }
}
