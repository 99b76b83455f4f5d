/*
 * The store platform built on iPhone, exposing the same events and queries as the other platforms.
 * Event backing fields start as empty delegates, and the transaction fields start as the text
 * "null". The price getters return empty strings, so PurchaseController keeps the values already
 * cached in the model.
 */
#region

using System;
using System.Collections.Generic;


#endregion

public class PurchasePlatformIos : IPurchasePlatform
{
    /// <summary>
    /// Empty starting delegates let the event accessors combine handlers and let any raise happen
    /// without a null check.
    /// </summary>
    private GameDelegate onStartAction = delegate { };
    private GameDelegate onSuccessAction = delegate { };
    private Action<string> onSuccessSKUAction = delegate { };
    private GameDelegate onFailAction = delegate { };
    private GameDelegate onRestoreAction = delegate { };
    private GameDelegate onInitAction = delegate { };
    private readonly IEnumerable<string> purchaseIDs;
    /// <summary>
    /// These hold the literal text "null" and are exposed read-only through the data properties.
    /// </summary>
    private string transactionID = "null";
    private string transactionReceipt = "null";
    private string transactorID = "null";


    public PurchasePlatformIos(IEnumerable<string> purchaseIDs)
    {
    }

    #region events

    public event GameDelegate onStart
    {
        add { onStartAction += value; }
        remove { onStartAction -= value; }
    }

    public event GameDelegate onSuccess
    {
        add { onSuccessAction += value; }
        remove { onSuccessAction -= value; }
    }
    public event Action<string> onSuccessSKU
    {
        add { onSuccessSKUAction += value; }
        remove { onSuccessSKUAction -= value; }
    }
    public event GameDelegate onFail
    {
        add { onFailAction += value; }
        remove { onFailAction -= value; }
    }
    public event GameDelegate onRestore
    {
        add { onRestoreAction += value; }
        remove { onRestoreAction -= value; }
    }
    public event GameDelegate onInit
    {
        add { onInitAction += value; }
        remove { onInitAction -= value; }
    }
    #endregion

    #region data

    public string TransactionID
    {
        get { return transactionID; }
    }
    public string TransactionReceipt
    {
        get { return transactionReceipt; }
    }
    public string TransactorID
    {
        get { return transactorID; }
    }

    /// <summary>
    /// An empty string here makes PurchaseController skip caching and saving for this ID.
    /// </summary>
    public string GetPrice(string purchaseID)
    {
        return string.Empty;
    }
    public string  GetLocalPrice(string purchaseID)
    {
        return string.Empty;
    }
    public string GetCurrencyCode(string purchaseID)
    {
        return string.Empty;
    }
    public string GetCurrencySign(string purchaseID)
    {
        return string.Empty;
    }

    #endregion

    #region command

    public void Purchase(string purchaseID)
    {

    }
    public void Restore()
    {

    }
    #endregion
}
