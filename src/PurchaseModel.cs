/*
 * A serializable record of purchase state: the ID of the purchase in progress, the list of
 * completed purchase IDs, and cached price data per purchase. Each getter and setter first creates
 * a default PriceData entry when the ID is missing, so even a read can add an entry to the
 * dictionary.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class PurchaseModel
{
    /// <summary>
    /// "BUY" stands in for both price strings until a platform supplies real values; currency code
    /// and sign default to "".
    /// </summary>
    private const string DefaultPrice = "BUY";
    private const string DefaultLocalPrice = "BUY";
    private const string DefaultCurrencyCode = "";
    private const string DefaultCurrencySign = "";

    /// <summary>
    /// Set by PurchaseController.Purchase before the store call and read back when a parameterless
    /// success arrives.
    /// </summary>
    public string purchaseID;
    /// <summary>
    /// A List rather than a set, so a purchase bought twice appears twice.
    /// </summary>
    public List<string> purchaseIDs;
    readonly Dictionary<string, PriceData> prices;

    [Serializable]
    public class PriceData
    {
        public string Price = DefaultPrice;
        public string LocalPrice = DefaultLocalPrice;
        public string CurrencyCode = DefaultCurrencyCode;
        public string CurrencySign = DefaultCurrencySign;
    }

    public PurchaseModel()
    {
        purchaseIDs = new List<string>();
        prices = new Dictionary<string, PriceData>();
    }

    /// <summary>
    /// For an unknown ID, this stores and returns a new PriceData, so a first call gives "BUY".
    /// </summary>
    public string GetPrice(string purchaseID)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        return prices[purchaseID].Price;
    }
    public string GetCurrencyCode(string purchaseID)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        return prices[purchaseID].CurrencyCode;
    }
    public string GetLocalPrice(string purchaseID)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        return prices[purchaseID].LocalPrice;
    }
    public string GetCurrencySign(string purchaseID)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        return prices[purchaseID].CurrencySign;
    }

    public void SetPrice(string purchaseID, string price)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        prices[purchaseID].Price = price;
    }
    public void SetLocalPrice(string purchaseID, string localPrice)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        prices[purchaseID].LocalPrice = localPrice;
    }
    public void SetCurrencyCode(string purchaseID, string currencyCode)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        prices[purchaseID].CurrencyCode = currencyCode;
    }
    public void SetCurrencySign(string purchaseID, string currencySign)
    {
        if (!prices.ContainsKey(purchaseID))
        {
            prices[purchaseID] = new PriceData();
        }
        prices[purchaseID].CurrencySign = currencySign;
    }
}
