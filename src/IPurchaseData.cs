/*
 * Purchase catalog reads keyed by a purchase ID string: titles, icon, price and currency strings,
 * and the chest, fuel, money and vimers amounts. It also gives the current and fuel purchase IDs,
 * two ID lists, and the transaction ID, receipt and transactor ID.
 */
using System.Collections.Generic;

using UnityEngine;

public interface IPurchaseData
{
    string GetTitle(string purchaseID);
    string GetAlertTitle(string purchaseID);
    Sprite GetIcon(string purchaseID);

    string GetPrice(string purchaseID);
    string GetLocalPrice(string purchaseID);
    string GetCurrencyCode(string purchaseID);
    string GetCurrencySign(string purchaseID);

    string GetPurchaseID();
    string GetFuelPurchaseID();
    List<string> GetPurchaseIDs();
    List<string> GetAllPurchaseIDs();

    int GetChest(string purchaseID);
    int GetFuel(string purchaseID);
    int GetMoney(string purchaseID);
    int GetVimers(string purchaseID);

    string TransactionID { get; }
    string TransactionReceipt { get; }
    string TransactorID { get; }
}
