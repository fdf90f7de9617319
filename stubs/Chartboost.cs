// Stand-in for the Chartboost ad SDK (ChartboostSDK): prints what it is asked and raises the
// rewarded-video callbacks that a finished video would raise. No ads are shown.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string location;
        CBLocation(string location) { this.location = location; }
        public override string ToString() { return location; }
    }

    public enum CBImpressionError { Internal, NoAdFound }

    public static class Chartboost
    {
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo, didCacheRewardedVideo;
        public static event Func<CBLocation, bool> shouldDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location) { Debug.Log("Chartboost: cache interstitial at " + location); }
        public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost: interstitial at " + location); }
        public static void showMoreApps(CBLocation location) { Debug.Log("Chartboost: more apps at " + location); }

        public static void cacheRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: cache rewarded video at " + location);
            if (didCacheRewardedVideo != null) didCacheRewardedVideo(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Debug.Log("Chartboost: rewarded video at " + location);
            // Nothing plays here. When a shouldDisplayRewardedVideo handler returns true,
            // completion with reward 0, close and dismiss are raised at once, where the SDK raises
            // them after a real video.
            if (shouldDisplayRewardedVideo == null || !shouldDisplayRewardedVideo(location)) return;
            if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
            if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
            if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
        }
    }
}
