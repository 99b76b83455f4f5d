/// <summary>
/// Parameterless ad requests for start and end interstitials and for a rewarded video.
/// </summary>
public interface IAdCommand
{
    void ShowStartInterstitial();
    void ShowEndInterstitial();
    void ShowRewardedVideo();
}
