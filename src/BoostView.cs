/*
 * Shows one booster's icon and switches between an owned and a not-owned display, then hands its
 * stored ID to every registered callback when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

// Lớp hiển thị thông tin Booster
public class BoostView : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private GameObject ownedContainer;
    [SerializeField]
    private GameObject notOwnedContainer;

    private string boostID;

    /// <summary>
    /// Starts as an empty delegate, so a click before any callback is added invokes nothing instead
    /// of failing on null; each SetCallback adds another handler.
    /// </summary>
    private Action<string> onClick = delegate { };

    // Đặt icon
    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }

    // Đặt sở hữu
    public void SetOwned(bool value)
    {
        // Exactly one of the two containers is active after this call.
        ownedContainer.SetActive(value);
        notOwnedContainer.SetActive(!value);
    }

    // Đặt ID
    public void SetID(string boostID)
    {
        this.boostID = boostID;
    }

    public void SetCallback(Action<string> callback)
    {
        onClick += callback;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClick(boostID);
    }
}
