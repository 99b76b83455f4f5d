/*
 * One purchasable entry. It shows an icon, a title and a price, and on click it returns its stored
 * product ID to the callback that the owning menu supplied.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PurchaseView : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text title;

    [SerializeField]
    private Text price;

    private static Action<string> ask;

    private string purchaseID;
    /// <summary>
    /// The default no-op lambda lets OnClick run before SetCallback without a null delegate call.
    /// </summary>
    private Action<string> callback = (string purchaseID) => { };

    public void SetID(string purchaseID)
    {
        this.purchaseID = purchaseID;
    }

    public void SetIcon(Sprite icon)
    {
        this.icon.sprite = icon;
    }

    public void SetTitle(string title)
    {
        this.title.text = title;
    }

    public void SetPrice(string price)
    {
        this.price.text = price;
    }

    /// <summary>
    /// Joins price and code with one space, so "0.99" and "USD" give "0.99 USD".
    /// </summary>
    public void SetPrice(string price, string currencyCode)
    {
        this.price.text = string.Format("{0} {1}", price, currencyCode);
    }

    public void SetCallback(Action<string> callback)
    {
        this.callback = callback;
    }

    /// <summary>
    /// Passes the ID set by SetID; if SetID was never called, the callback receives null.
    /// </summary>
    public void OnClick()
    {
        callback(purchaseID);
    }
}
