using strange.extensions.mediation.impl;

/// <summary>
/// The scene object that the AppsFlyer plug-in calls by name (StatisticsController.InitAppsflyer)
/// with the install's conversion data; it hands the data on to the statistics.
/// </summary>
public class AppsFlyerTrackerCallbacks : View
{
    [Inject]
    public IStatisticsCommand StatisticsCommand { get; set; }

    public void didReceiveConversionData(string conversionData)
    {
        StatisticsCommand.ConversionDataReceived(conversionData);
    }
}
