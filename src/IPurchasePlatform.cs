/*
 * Store-side purchase interface with the same five GameDelegate events as IPurchaseListener, plus
 * onSuccessSKU carrying a string. It also has Purchase and Restore calls, price and currency
 * strings per ID, and the transaction properties.
 */
using System;

public interface IPurchasePlatform
{
    event GameDelegate onStart;
    event GameDelegate onSuccess;
    event Action<string> onSuccessSKU; 
    event GameDelegate onFail;
    event GameDelegate onRestore;
    event GameDelegate onInit;

    void Purchase(string purchaseID);
    void Restore();

    string GetPrice(string purchaseID);
    string GetLocalPrice(string purchaseID);
    string GetCurrencyCode(string purchaseID);
    string GetCurrencySign(string purchaseID);

    string TransactionID { get; }
    string TransactionReceipt { get; }
    string TransactorID { get; }
}
