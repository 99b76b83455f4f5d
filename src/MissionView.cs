/*
 * Displays one mission: its icon, numeric name, marker sprite and a row of skull images lit up to
 * the earned count, with the caller choosing whether skulls or marker show. Clicks pass the
 * mission ID to registered callbacks only while interactable, and context-menu commands fill
 * references from the child hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

// Lớp hiển thị mission
public class MissionView : MonoBehaviour, IPointerClickHandler
{
    [Header("Icon")]
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text name;

    [Header("Marker")]
    [SerializeField]
    private Image marker;
    [SerializeField]
    private GameObject markerContainer;

    [Header("Skulls")]
    [SerializeField]
    private Image[] skull;
    [SerializeField]
    private GameObject skullContainer;
    [SerializeField]
    private Sprite skullEnable;
    [SerializeField]
    private Sprite skullDisable;

    private string missionID;
    private bool interactable;

    /// <summary>
    /// Starts empty so invoking it never meets null; callbacks added through SetCallback
    /// accumulate.
    /// </summary>
    private event Action<string> onClick = delegate { };

    // Đặt ID mission
    public void SetID(string missionID)
    {
        this.missionID = missionID;
    }

    // Đặt icon
    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }

    // Đặt tên mission
    public void SetName(string name)
    {
        this.name.text = name;
    }

    // Đặt marker
    public void SetMarker(Sprite marker)
    {
        this.marker.sprite = marker;
    }

    // Đặt số skull đã hoàn thành
    public void SetSkull(int skull)
    {
        var skullCount = this.skull.Length;

        for(int index = 0; index < skullCount; index++)
        {
            // E.g. with three images and skull 1, only index 0 gets the enabled sprite; a value at
            // or above the array length enables all.
            var icon = index >= skull ? skullDisable : skullEnable;
            this.skull[index].sprite = icon;
        }
    }

    // Đặt callback
    public void SetCallback(Action<string> callback)
    {
        onClick += callback;
    }

    // Đặt hiển thị Skull
    public void SetSkullActive(bool value)
    {
        skullContainer.SetActive(value);
    }

    // Đặt hiển thị marker
    public void SetMarkerActive(bool value)
    {
        markerContainer.SetActive(value);
    }

    // Đặt có thể tương tác
    public void SetInteractable(bool value)
    {
        interactable = value;
    }

    private void Click()
    {
        onClick(missionID);
    }
	
	// Nhấn vào mission
	public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
        {
            Click();
        }
    }

    // Cấu hình
    [ContextMenu("SKULL")]
    public void Marker()
    {
        // Replaces the array with three slots filled from the skull container's children in child
        // order, so it expects exactly three children carrying Image components.
        skull = new Image[3];

        var index = 0;
        foreach (Transform child in skullContainer.transform)
        {
            skull[index] = child.GetComponent<Image>();
            index++;
        }
    }

    [ContextMenu("NAME")]
    public void DetectName()
    {
        // Looks up a direct child named "Name" and takes its Text component.
        name = transform.FindChild("Name").GetComponent<Text>();
    }

    [ContextMenu("MARKER Sibling")]
    public void MarkerSibling()
    {
        // Moves the marker container to sibling position 1 under its parent, which changes where
        // it is drawn relative to its siblings.
        markerContainer.transform.SetSiblingIndex(1);
    }
}
