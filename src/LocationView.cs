/*
 * Holds one location's ID and icon and, on a click, passes the ID to the registered callbacks only
 * while it is marked interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class LocationView : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    [Header("Icon")]
    private Image icon;

    private string locationID;
    private bool interactable;

    /// <summary>
    /// Begins as an empty delegate so invoking it never meets null; each SetCallback adds a handler
    /// rather than replacing one.
    /// </summary>
    private event Action<string> onClick = delegate { };

    public void SetID(string locationID)
    {
        this.locationID = locationID;
    }

    public string GetID()
    {
        return locationID;
    }

    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }

    public void SetInteractable(bool value)
    {
        interactable = value;
    }

    public void SetCallback(Action<string> callback)
    {
        onClick += callback;
    }

    private void Click()
    {
        onClick(locationID);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
        {
            Click();
        }
    }
}
