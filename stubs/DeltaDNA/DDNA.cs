// Stand-in for the DeltaDNA analytics SDK: no collect server; each recorded event prints one line
// with its name and parameters as JSON.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DeltaDNA {
  public class Settings {
    public bool DebugMode { get; set; }
  }

  public class IosNotifications {
    /// <summary>
    /// An empty body, unlike the SDK, which asks the device to register for push notifications.
    /// </summary>
    public void RegisterForPushNotifications() {
    }
  }

  public class DDNA {
    public const string AUTO_GENERATED_USER_ID = null;

    public static DDNA Instance { get; } = new DDNA();

    public Settings Settings { get; } = new Settings();
    public IosNotifications IosNotifications { get; } = new IosNotifications();
    public string ClientVersion { get; set; }
    public bool HasStarted { get; private set; }

    /// <summary>
    /// The two URLs and the user ID are ignored here, while the SDK sends its events to those
    /// servers under that user.
    /// </summary>
    public void StartSDK(string envKey, string collectURL, string engageURL, string userID) {
      HasStarted = true;
      Debug.Log("[DeltaDNA] StartSDK " + envKey + " clientVersion=" + ClientVersion);
    }

    public void RecordEvent(string eventName, EventBuilder eventParams) {
      Debug.Log("[DeltaDNA] " + eventName + " " + JsonConvert.SerializeObject(eventParams.ToDictionary()));
    }
  }

  public class EventBuilder {
    private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public EventBuilder AddParam(string key, object value) {
      parameters[key] = value is EventBuilder e ? e.ToDictionary() : value is ProductBuilder p ? p.ToDictionary() : value;
      return this;
    }

    public Dictionary<string, object> ToDictionary() {
      return parameters;
    }
  }

  public class ProductBuilder {
    private readonly Dictionary<string, object> products = new Dictionary<string, object>();

    private ProductBuilder Add(string list, Dictionary<string, object> product) {
      if (!products.TryGetValue(list, out object items)) {
        products[list] = items = new List<object>();
      }
      ((List<object>)items).Add(product);
      return this;
    }

    public ProductBuilder AddRealCurrency(string currencyType, int currencyAmount) {
      products["realCurrency"] = new Dictionary<string, object> { { "realCurrencyType", currencyType }, { "realCurrencyAmount", currencyAmount } };
      return this;
    }

    public ProductBuilder AddVirtualCurrency(string currencyName, string currencyType, int currencyAmount) {
      return Add("virtualCurrencies", new Dictionary<string, object> { { "virtualCurrency", new Dictionary<string, object> { { "virtualCurrencyName", currencyName }, { "virtualCurrencyType", currencyType }, { "virtualCurrencyAmount", currencyAmount } } } });
    }

    public ProductBuilder AddItem(string itemName, string itemType, int itemAmount) {
      return Add("items", new Dictionary<string, object> { { "item", new Dictionary<string, object> { { "itemName", itemName }, { "itemType", itemType }, { "itemAmount", itemAmount } } } });
    }

    public Dictionary<string, object> ToDictionary() {
      return products;
    }
  }
}
