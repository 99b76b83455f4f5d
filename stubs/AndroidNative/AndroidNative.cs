// Stand-in for Stan's Assets Android Native: billing, the native dialog and the store page.
// Billing connects and lists the products that the game added, and answers every purchase
// unpaid; only a test's own call (AnswerNextPurchasePaid) makes the next answer paid. The dialog
// and the store page print one line each. Answers come on the next frame, as from the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class BillingResult {
  public BillingResult(bool success, GooglePurchaseTemplate purchase) {
    isSuccess = success;
    this.purchase = purchase;
  }

  public bool isSuccess { get; }
  public bool isFailure { get { return !isSuccess; } }
  public GooglePurchaseTemplate purchase { get; }
}

public class GooglePurchaseTemplate {
  public string SKU;
  public string orderId;
}

public class GoogleProductTemplate {
  public string SKU;
  public float Price;
  public string PriceCurrencyCode;

  public string LocalizedPrice { get { return Price.ToString("0.00", CultureInfo.InvariantCulture); } }
}

public class GoogleProductInventory {
  private readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();

  public List<GooglePurchaseTemplate> Purchases { get; } = new List<GooglePurchaseTemplate>();

  internal void Add(string sku) {
    if (!products.ContainsKey(sku)) {
      products[sku] = new GoogleProductTemplate { SKU = sku, Price = 0.99f, PriceCurrencyCode = "USD" };
    }
  }

  public GoogleProductTemplate GetProductDetails(string sku) {
    products.TryGetValue(sku, out GoogleProductTemplate product);
    return product;
  }
}

public class AndroidInAppPurchaseManager {
  private static int orders;
  private bool nextPaid;

  static AndroidInAppPurchaseManager() {
    Engine.Resetting += () => {
      Client = new AndroidInAppPurchaseManager();
      ActionBillingSetupFinished = delegate { };
    };
  }

  public static AndroidInAppPurchaseManager Client { get; private set; } = new AndroidInAppPurchaseManager();
  public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };

  public event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
  public event Action<BillingResult> ActionProductPurchased = delegate { };

  public bool IsConnected { get; private set; }
  public GoogleProductInventory Inventory { get; } = new GoogleProductInventory();

  /// <summary>For a test only: the next purchase is answered paid.</summary>
  public void AnswerNextPurchasePaid() {
    nextPaid = true;
  }

  public void AddProduct(string sku) {
    Inventory.Add(sku);
  }

  public void Connect() {
    Engine.Post(() => {
      IsConnected = true;
      ActionBillingSetupFinished(new BillingResult(true, null));
    });
  }

  public void RetrieveProducDetails() {
    Engine.Post(() => ActionRetrieveProducsFinished(new BillingResult(true, null)));
  }

  public void Purchase(string sku) {
    bool paid = nextPaid;
    nextPaid = false;
    Debug.Log("[Billing] Purchase " + sku + (paid ? " paid" : " unpaid"));
    GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { SKU = sku, orderId = paid ? "GPA." + (++orders) : string.Empty };
    if (paid) {
      Inventory.Purchases.Add(purchase);
    }
    Engine.Post(() => ActionProductPurchased(new BillingResult(paid, purchase)));
  }

  public void Consume(string sku) {
    Inventory.Purchases.RemoveAll(p => p.SKU == sku);
  }
}

public class SA_Singleton<T> where T : new() {
  public static T Instance { get; } = new T();
}

public class GooglePlayManager {
  public string currentAccount = string.Empty;
}

public enum AndroidDialogResult {
  YES,
  NO,
  CLOSED,
}

public class AndroidDialog {
  public event Action<AndroidDialogResult> ActionComplete = delegate { };

  /// <summary>The answer that the next dialog gets; a player who likes the game says yes.</summary>
  public static AndroidDialogResult NextAnswer = AndroidDialogResult.YES;

  public static AndroidDialog Create(string title, string message, string yes, string no) {
    Debug.Log("[AndroidDialog] " + title + " |" + message + " [" + yes + "] [" + no + "]");
    AndroidDialog dialog = new AndroidDialog();
    AndroidDialogResult answer = NextAnswer;
    Engine.Post(() => dialog.ActionComplete(answer));
    return dialog;
  }
}

public static class AndroidNativeUtility {
  public static void OpenAppRatingPage(string url) {
    Debug.Log("[AndroidNativeUtility] OpenAppRatingPage " + url);
  }
}
