/*
 * Card for one armor, whose icon the shop sets when it creates the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorView : MonoBehaviour
{
	[SerializeField]
	private Image icon;

	public void SetIcon (Sprite icon)
	{
		this.icon.sprite = icon;
	}
}
