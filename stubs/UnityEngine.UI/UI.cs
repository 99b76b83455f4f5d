// Stand-in for Unity's UI (UnityEngine.UI) and event system (UnityEngine.EventSystems): the
// widgets hold the values the game sets, so a run can read them back; the host sends pointer
// events through the handler interfaces.
using UnityEngine;

namespace UnityEngine.UI {
  public class Graphic : MonoBehaviour {
    public Color color { get; set; } = new Color(1, 1, 1);
  }

  public class Text : Graphic {
    public string text { get; set; } = "";
  }

  public class Image : Graphic {
    public Sprite sprite { get; set; }
  }

  public class RawImage : Graphic {
    public Rect uvRect { get; set; }
  }

  public class Slider : MonoBehaviour {
    private float value_;

    public float minValue { get; set; }
    public float maxValue { get; set; } = 1;

    /// <summary>Clamped into [minValue, maxValue], as Unity's slider does.</summary>
    public float value {
      get { return value_; }
      set { value_ = Mathf.Clamp(value, minValue, maxValue); }
    }
  }

  public class ScrollRect : MonoBehaviour {
    public RectTransform content;

    public float horizontalNormalizedPosition { get; set; }
  }

  public class CanvasScaler : MonoBehaviour {
  }

  public class GraphicRaycaster : MonoBehaviour {
  }
}

namespace UnityEngine.EventSystems {
  public class PointerEventData {
    public Vector2 delta { get; set; }
    public Vector2 position { get; set; }
  }

  public interface IEventSystemHandler {
  }

  public interface IPointerClickHandler : IEventSystemHandler {
    void OnPointerClick(PointerEventData eventData);
  }

  public interface IPointerDownHandler : IEventSystemHandler {
    void OnPointerDown(PointerEventData eventData);
  }

  public interface IPointerUpHandler : IEventSystemHandler {
    void OnPointerUp(PointerEventData eventData);
  }

  public interface IPointerExitHandler : IEventSystemHandler {
    void OnPointerExit(PointerEventData eventData);
  }

  public interface IEndDragHandler : IEventSystemHandler {
    void OnEndDrag(PointerEventData eventData);
  }
}
