/*
 * Holds the icon and the numeric target of one objective entry, and writes values into the two
 * serialized UI fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveView : MonoBehaviour
{
    [Header("Info")]
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text target;

    /// <summary>
    /// Replaces the sprite on the serialized Image.
    /// </summary>
    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }

    /// <summary>
    /// Shows the target as plain decimal text, for example 25 becomes "25".
    /// </summary>
    public void SetTarget(int target)
    {
        this.target.text = target.ToString();
    }
}
