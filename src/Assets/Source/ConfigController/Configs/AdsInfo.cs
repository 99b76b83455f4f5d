/*
 * Read-only ad settings taken from the "ads" node of the ads configuration. ConfigController
 * builds one instance and returns that same instance from GetAdsInfo.
 */
using SimpleJSON;

namespace Assets.Source.ConfigController.Configs
{
	public class AdsInfo
	{
		private readonly int endGameInterstitialPeriodicity;
		private readonly int rewardedVideoVimmers;
		private readonly int rewardedVideoDelayMinutes;
		private readonly string unityAdsIOS;
		private readonly string unityAdsAndroid;

		public AdsInfo(JSONNode json)
		{
			endGameInterstitialPeriodicity = json["endGameInterstitialPeriodicity"].AsInt;
			rewardedVideoVimmers = json["rewardedVideoVimmers"].AsInt;
			rewardedVideoDelayMinutes = json["rewardedVideoDelayMinutes"].AsInt;
			// Both string settings use the node's implicit string conversion instead of .Value,
			// while the integer settings use AsInt.
			unityAdsIOS = json["unityAdsIOS"];
			unityAdsAndroid = json["unityAdsAndroid"];
		}

		public int EndGameInterstitialPeriodicity
		{
			get { return endGameInterstitialPeriodicity; }
		}

		public int RewardedVideoVimmers
		{
			get { return rewardedVideoVimmers; }
		}

		public int RewardedVideoDelayMinutes
		{
			get { return rewardedVideoDelayMinutes; }
		}

		public string UnityAdsIOS
		{
			get { return unityAdsIOS; }
		}

		/// <summary>
		/// Returns the value read from the "unityAdsAndroid" key.
		/// </summary>
		public string UnityAdsAndriod
		{
			get { return unityAdsAndroid; }
		}
	}
}
