// Stand-in for the AppsFlyer attribution SDK: each call prints one line. Loading conversion data
// hands the install's attribution (an organic install: there is no campaign here) by name to the
// scene object and method the game names, as the SDK does.
using UnityEngine;

public static class AppsFlyer {
  private static string appId;

  public static void setAppsFlyerKey(string key) {
    Debug.Log("[AppsFlyer] setAppsFlyerKey " + key);
  }

  public static void setAppID(string id) {
    appId = id;
    Debug.Log("[AppsFlyer] setAppID " + id);
  }

  public static void getConversionData() {
    Debug.Log("[AppsFlyer] getConversionData");
  }

  public static void createValidateInAppListener(string objectName, string callbackMethod, string callbackFailedMethod) {
    Debug.Log("[AppsFlyer] createValidateInAppListener " + objectName);
  }

  public static void loadConversionData(string objectName, string callbackMethod, string callbackFailedMethod) {
    Debug.Log("[AppsFlyer] loadConversionData " + objectName + "." + callbackMethod);
    Engine.Post(() => {
      GameObject target = GameObject.Find(objectName);
      if (target != null) {
        target.SendMessage(callbackMethod, "{\"af_status\":\"Organic\",\"is_first_launch\":\"true\",\"app_id\":\"" + appId + "\"}");
      }
    });
  }
}
