/*
 * Base for one part of a menu: Display and Close fire the matching trigger on each of its
 * animators, and AddParentMenu stores the menu that owns it.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public abstract class SubMenu : View {

  [SerializeField]
  private Animator[] submenuAnimators;

  protected IMenu parentMenu;

  public virtual void Display() {
    foreach (Animator animator in submenuAnimators) {
      animator.SetTrigger("Display");
    }
  }

  public virtual void Close() {
    foreach (Animator animator in submenuAnimators) {
      animator.SetTrigger("Close");
    }
  }

  public void AddParentMenu(IMenu menu) {
    parentMenu = menu;
  }
}
