// Stand-in for the ad networks (Admob, Heyzap, Unity Ads) behind AllAds: prints which ad was asked
// for, with the ID that IntegrationManager holds for that network. No ads are shown.
using UnityEngine;

public class AllAds
{
    public static readonly AllAds instance = new AllAds();

    static void Ask(string ad, string id) { Debug.Log("Ad asked: " + ad + " [" + id + "]"); }

    public void ShowAdmobInterstetials() { Ask("Admob interstitial", IntegrationManager.Instance.AdmobInterstetialID); }
    public void ShowAdmobRewardedVideo() { Ask("Admob rewarded video", IntegrationManager.Instance.AdmobInterstetialID); }
    public void HideBanner() { Ask("Admob banner hidden", IntegrationManager.Instance.AdmobBannerID); }
    public void ShowHeyzAppVideo() { Ask("Heyzap video", IntegrationManager.Instance.HeyzappID); }
    public void ShowHeyzAppInterstetials() { Ask("Heyzap interstitial", IntegrationManager.Instance.HeyzappID); }
    public void IncentivizedHeyApp() { Ask("Heyzap rewarded video", IntegrationManager.Instance.HeyzappID); }
    public void ShowUnityVideo() { Ask("Unity video", IntegrationManager.Instance.UnityAds); }
    public void showUnityAdRewarded() { Ask("Unity rewarded video", IntegrationManager.Instance.UnityAds); }
}
