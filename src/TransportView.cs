/*
 * Holds one scroll entry's icon Image, and SetIcon replaces its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransportView : MonoBehaviour
{
	#region Transport Inspector

	[SerializeField] private Image icon;

	public void SetIcon(Sprite icon)
	{
		this.icon.sprite = icon;
	}

	#endregion
}
