/*
 * Shows the move limit as text. The create event sets the number and shows the counter only when
 * the limit is positive, while later change events only update the number.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class LimitView : View
{
  [SerializeField]
  private Text limit;
  [SerializeField]
  private GameObject limitContainer;

  [Inject]
  public ILimitData limitData { get; set; }
  [Inject]
  public ILimitListener limitListerer { get; set; }

  [PostConstruct]
  public void PostConstruct()
  {
    Listen();
  }

  private void Listen()
  {
    limitListerer.onCreate += OnLimitCreate;
    limitListerer.onLimit += OnLimitChange;
  }

  private void OnLimitCreate()
  {
    CreateLimit();
  }

  private void OnLimitChange()
  {
    ChangeLimit();
  }

  private void CreateLimit()
  {
    int limit = limitData.GetLimit();
    this.limit.text = limit.ToString();
    // A limit of zero or less hides the whole counter.
    limitContainer.SetActive(limit > 0);
  }

  private void ChangeLimit()
  {
    int limit = limitData.GetLimit();
    // The container's visibility stays as CreateLimit left it.
    this.limit.text = limit.ToString();
  }
}
