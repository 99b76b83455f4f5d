/*
 * Android billing adapter over AndroidInAppPurchaseManager. The constructor registers product IDs
 * and connects. Once setup succeeds, it retrieves product details, consumes any owned purchases
 * while reporting each SKU through onSuccessSKU, then raises onInit. Price queries and Purchase
 * work only while the client is connected; otherwise they restart initialisation and return empty
 * or do nothing. Each callback handler unsubscribes itself on entry, so it runs once per request.
 */
using System;
using System.Collections.Generic;


public class PurchasePlatformAndroid : IPurchasePlatform
{
    public event GameDelegate onStart = delegate { };
    public event GameDelegate onSuccess = delegate { };
    public event Action<string> onSuccessSKU = delegate { };
    public event GameDelegate onFail = delegate { };
    public event GameDelegate onRestore = delegate { };
    public event GameDelegate onInit = delegate { };

    public string TransactionID { get { return transactionID; } }
    public string TransactionReceipt { get { return transactionReceipt; } }
    public string TransactorID { get { return transactorID; } }

    /// <summary>
    /// These hold the text "null", not a null reference, until a successful purchase fills them.
    /// </summary>
    private string transactionID = "null";
    private string transactionReceipt = "null";
    private string transactorID = "null";
    private readonly IEnumerable<string> purchaseIDs;

    

    public PurchasePlatformAndroid(IEnumerable<string> purchaseIDs)
    {
        this.purchaseIDs = purchaseIDs;

        InitStore();
    }

    public string GetPrice(string purchaseID)
    {
        if (AndroidInAppPurchaseManager.Client.IsConnected)
        { return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(purchaseID).Price.ToString(); }
        else
        { InitStore(); return string.Empty; }
    }

    public string GetLocalPrice(string purchaseID)
    {
        if (AndroidInAppPurchaseManager.Client.IsConnected)
        { return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(purchaseID).LocalizedPrice; }
        else
        { InitStore(); return string.Empty; }
    }

    public string GetCurrencyCode(string purchaseID)
    {
        if (AndroidInAppPurchaseManager.Client.IsConnected)
        { return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(purchaseID).PriceCurrencyCode; }
        else
        { InitStore(); return string.Empty; }
    }

    /// <summary>
    /// This returns the same PriceCurrencyCode as GetCurrencyCode.
    /// </summary>
    public string GetCurrencySign(string purchaseID)
    {
        if (AndroidInAppPurchaseManager.Client.IsConnected)
        { return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(purchaseID).PriceCurrencyCode; }
        else
        { InitStore(); return string.Empty; }
    }

    public void Purchase(string purchaseID)
    {
        if (AndroidInAppPurchaseManager.Client.IsConnected)
        {
            onStart();
            // The handler is subscribed before Purchase is called so the result is caught;
            // OnPurchase removes it.
            AndroidInAppPurchaseManager.Client.ActionProductPurchased += OnPurchase;
            AndroidInAppPurchaseManager.Client.Purchase(purchaseID);
        }
        else
        { InitStore(); }
    }

    /// <summary>
    /// Restore does nothing on this platform, and onRestore is never raised here.
    /// </summary>
    public void Restore()
    {
    }

    /// <summary>
    /// Each call adds the products again and subscribes OnInitStore again, which includes
    /// reconnects triggered by the getters.
    /// </summary>
    private void InitStore()
    {
        foreach (string purchaseID in purchaseIDs)
        {
            AndroidInAppPurchaseManager.Client.AddProduct(purchaseID);
        }
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnInitStore;
        AndroidInAppPurchaseManager.Client.Connect();
    }

    private void OnInitStore(BillingResult result)
    {
        // The handler unsubscribes first, so a failed setup is retried only through a later
        // InitStore call.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnInitStore;
        if (result.isSuccess)
        { AndroidInAppPurchaseManager.Client.ActionRetrieveProducsFinished += OnRetrieveStore;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails(); }
    }

    private void OnRetrieveStore(BillingResult result)
    {
        AndroidInAppPurchaseManager.Client.ActionRetrieveProducsFinished -= OnRetrieveStore;
        if (result.isSuccess)
        {
            if (AndroidInAppPurchaseManager.Client.Inventory.Purchases != null)
            {
                foreach (GooglePurchaseTemplate purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
                {
                    string purchaseID = purchase.SKU;
                    if(string.IsNullOrEmpty(purchaseID) == false)
                    {
                        // Owned items are consumed at init and reported through onSuccessSKU,
                        // which handles purchases left unconsumed in an earlier session.
                        AndroidInAppPurchaseManager.Client.Consume(purchaseID);
                        onSuccessSKU(purchaseID);
                    }
                }
            }
            
            onInit();
        }
    }

    private void OnPurchase(BillingResult result)
    {
        AndroidInAppPurchaseManager.Client.ActionProductPurchased -= OnPurchase;
        if (result.isSuccess)
        {
            AndroidInAppPurchaseManager.Client.Consume(result.purchase.SKU);
            // An empty order ID or account is stored as "null"; the receipt is always "null" on
            // Android.
            transactionID = (result.purchase.orderId != string.Empty) ? result.purchase.orderId : "null";
            transactionReceipt = "null";
            transactorID = (SA_Singleton<GooglePlayManager>.Instance.currentAccount != string.Empty) ? SA_Singleton<GooglePlayManager>.Instance.currentAccount : "null";

            onSuccess();
        }
        else if (result.isFailure)
        { onFail(); }
    }
}
