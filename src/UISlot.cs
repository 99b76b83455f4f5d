/*
 * Turns a press dragged off a board slot into a pair of positions. On pointer exit while pressed,
 * it picks the neighbouring slot in the drag's dominant direction, then passes this slot's
 * position and then the neighbour's to every callback registered through SetCallback.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UISlot : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler {

  public Position position;

  private new Transform transform;

  private bool press;

  private Action<Position> onSelect = delegate {};

  private void Awake() {
    transform = GetComponent<Transform>();
  }

  public void SetCallback(Action<Position> callback) {
    onSelect += callback;
  }

  public void OnPointerDown(PointerEventData eventData) {
    press = true;
  }

  public void OnPointerUp(PointerEventData eventData) {
    press = false;
  }

  public void OnPointerExit(PointerEventData eventData) {
    if (press) {
      Vector2 delta = eventData.delta;
      int x = (int)Mathf.Sign(delta.x);
      int y = (int)Mathf.Sign(delta.y);

      if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
        y = 0;
      }
      else {
        x = 0;
      }

      // Y is subtracted because an upward screen drag means a lower row index: a delta of (2, 5)
      // at (3, 4) keeps only y = 1 and gives (3, 3).
      Position result = new Position(position.x + x, position.y - y);

      onSelect(this.position);
      onSelect(result); 
    }

    press = false;
  }

  [ContextMenu("Execute")]
  public void Execute() {
    string text = gameObject.name;
    text = text.Replace("Slot[", string.Empty);
    text = text.Replace("]", string.Empty);

    // Parses names such as Slot[2x5], where the first number is y and the second is x, giving x =
    // 5 and y = 2.
    string[] array = text.Split('x');
    position.x = int.Parse(array[1]);
    position.y = int.Parse(array[0]);
  }
}
