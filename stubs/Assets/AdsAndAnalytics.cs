// Stand-ins for the ad and analytics services: each call prints one line of what it would do.
using UnityEngine;

public static class GSF_AdsManager
{
    public static void ShowAdvertisement(int id, string place) { Debug.Log("Ads: show advertisement " + id + " at " + place); }
    public static void HideBanner() { Debug.Log("Ads: hide banner"); }
}

public class MopubMediation
{
    public static readonly MopubMediation Instance = new MopubMediation();
    public void RequestBanner() { Debug.Log("Ads: request banner"); }
    public void ShowBanner() { Debug.Log("Ads: show banner"); }
    public void DestroyBanner() { Debug.Log("Ads: destroy banner"); }
    public void ShowGamePlayInterstitial() { Debug.Log("Ads: show gameplay interstitial"); }
    public void ShowLevelSelectionInterstitial() { Debug.Log("Ads: show level selection interstitial"); }
}

public class GA_TestLogEvents
{
    public static readonly GA_TestLogEvents Instance = new GA_TestLogEvents();
    public void GameAnalyticeEventStart(string name) { Debug.Log("Analytics: start " + name); }
    public void GameAnalyticeEventEnd(string name) { Debug.Log("Analytics: end " + name); }
}
