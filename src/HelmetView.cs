/*
 * A scroll item that shows the helmet icon given by the menu that creates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelmetView : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }
}
