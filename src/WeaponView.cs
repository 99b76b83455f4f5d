/*
 * Shows a single weapon icon in the shop scroll list.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponView : MonoBehaviour {
	[SerializeField] private Image icon;

	public void SetIcon (Sprite icon) {
		this.icon.sprite = icon;
	}
}
