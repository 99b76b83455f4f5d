using System;
using UnityEngine;

public class PurchasePlatformDefault : IPurchasePlatform
{
    private GameDelegate onStartAction = delegate { };
    private GameDelegate onSuccessAction = delegate { };
    /// <summary>
    /// Of the six events, only onStart, onSuccess and onRestore are ever raised in this class.
    /// </summary>
    private Action<string> onSuccessSKUAction = delegate { };
    private GameDelegate onFailAction = delegate { };
    private GameDelegate onRestoreAction = delegate { };
    private GameDelegate onInitAction = delegate { };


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

    /// <summary>
    /// These properties return the literal text "null", not a null reference.
    /// </summary>
    public string TransactionID
    {
        get { return "null"; }
    }
    public string TransactionReceipt
    {
        get { return "null"; }
    }
    public string TransactorID
    {
        get { return "null"; }
    }

    /// <summary>
    /// An empty result makes PurchaseController skip its cache update and save.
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
        // No SKU is passed, so the controller uses its parameterless success path, which reads the
        // ID stored in the model.
        onStartAction();
        onSuccessAction();
    }
    public void Restore()
    {
        onRestoreAction();
    }
    #endregion
}
