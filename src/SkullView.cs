/*
 * Places a skull icon along its parent at a fraction set by experience, and swaps its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkullView : MonoBehaviour {
	[SerializeField] private Image icon;

	private RectTransform rectTransform;

	private void Awake() {
		rectTransform = GetComponent<RectTransform> ();
	}

	public void SetIcon(Sprite icon) {
		this.icon.sprite = icon;
	}

	/// <summary>
	/// Both anchors sit at value with zero offset, so 0.25 places the icon a quarter of the way
	/// across the parent.
	/// </summary>
	public void SetExp(float value) {
		rectTransform.anchorMin = new Vector2 (value, 0.5f);
		rectTransform.anchorMax = new Vector2 (value, 0.5f);
		rectTransform.anchoredPosition = Vector2.zero;
	}
}
