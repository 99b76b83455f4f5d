/*
 * State for the menu controller: the previous top state, the open states ordered bottom to top,
 * and the registered menus keyed by state.
 */
using System.Collections.Generic;

public class MenuModel {
  public MenuState prevState;
  public LinkedList<MenuState> states;
  public Dictionary<MenuState, IMenu> menus; 

  public MenuModel() {
    states = new LinkedList<MenuState>();
    menus = new Dictionary<MenuState, IMenu>();
  }
}
