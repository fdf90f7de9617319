/*
 * Tests the game's integration services: ads, analytics, Chartboost, notifications, the pop-up and
 * sharing. Start and Run from GameTest drive the game with text commands and return the log those
 * commands produce, and each test checks that text together with scene objects, labels or
 * PlayerPrefs. PlayerPrefs values set before Start are in place when the services start up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    // The ads asked for, in order, without their IDs.
    static string Ads(string log)
    {
        // Index 10 is the length of the "Ad asked: " prefix, so "Ad asked: Heyzap video [id]"
        // yields "Heyzap video". Every matching line must contain " [", or the Substring length
        // goes negative and throws.
        return string.Join("|", log.Split('\n').Where(l => l.StartsWith("Ad asked: ")).Select(l => l.Substring(10, l.IndexOf(" [") - 10)));
    }

    [Fact]
    public void OneIntegrationManagerAndGameControllerLastAcrossScenes()
    {
        Start();
        IntegrationManager first = IntegrationManager.Instance;
        Run("load LevelSelection", "load PlayScene");
        // After two scene loads, exactly one of each persistent object must exist, so any
        // duplicate created by a reloaded scene has to be gone.
        Assert.Single(EngineHost.SceneObjects(), g => g.name == "IntegrationManager");
        Assert.Single(EngineHost.SceneObjects(), g => g.name == "GameController");
        // The surviving manager must be the instance from the first scene, not a new one.
        Assert.Same(first, Object.FindObjectOfType<IntegrationManager>());
    }

    [Fact]
    public void AnalyticsStartsWithTrackingCodeAndLogsEvents()
    {
        Assert.Contains("Analytics UA-0000000-1: screen Main_Menu", Start());
        string log = Run("click IntegrationManager OnButtonEvents", "click IntegrationManager ButtonEvents2", "click IntegrationManager LogScreen Store");
        Assert.Contains("event MainMenu,Facebook,LikePage,1", log);
        Assert.Contains("event MainMenu,Facebook,LikePage,0", log);
        Assert.Contains("screen Store", log);
        // Commands with too few comma-separated fields must log no event at all.
        Assert.DoesNotContain("event", Run("click IntegrationManager LogEvent a,b", "click IntegrationManager LogEventWithValue a,b,c"));
    }

    [Fact]
    public void StoredAdIdsOverrideBeforeAnalyticsStarts()
    {
        // These are stored before Start so the stored IDs are what the services read when they
        // start.
        PlayerPrefs.SetString("Analytics", "UA-STORED");
        PlayerPrefs.SetString("Unity", "unity-stored");
        Assert.Contains("Analytics UA-STORED: session started", Start());
        Assert.Contains("Unity video [unity-stored]", Run("click IntegrationManager ShowStaticAd Unity"));
        // With no "Admob" key stored, Admob keeps its default interstitial ID.
        Assert.Contains("Admob interstitial [admob-interstitial-id]", Run("click IntegrationManager OnPlayAd 1"));
    }

    [Fact]
    public void AdsByPlacementAndName()
    {
        Start();
        string log = Run("click IntegrationManager OnPlayAd 2", "click IntegrationManager OnPauseAds 3", "click IntegrationManager OnHomeAds 2",
            "click IntegrationManager OnReplayAds 1", "click IntegrationManager OnExitAds 2", "click IntegrationManager ShowVideoAds Heyzapp",
            "click IntegrationManager ShowRewardedVideoAds Admob", "click IntegrationManager HideBanner");
        // Each command maps to one entry in order; for example, placement 2 in OnPlayAd gives a
        // Heyzap video and placement 3 in OnPauseAds gives a Unity video.
        Assert.Equal("Heyzap video|Unity video|Heyzap interstitial|Admob interstitial|Heyzap interstitial|Heyzap video|Admob rewarded video|Admob banner hidden", Ads(log));
        // The short wait gives the scene change time to remove TopBar before the check.
        Run("click IntegrationManager SceneChangeforHideAdmob", "wait 0.1");
        Assert.DoesNotContain(EngineHost.SceneObjects(), g => g.name == "TopBar");
    }

    [Fact]
    public void UnknownAdsAndRemovedAdsAskForNothingButRewardedVideos()
    {
        Start();
        // An unknown placement and these name pairings must not request any ad.
        Assert.Equal("", Ads(Run("click IntegrationManager OnPlayAd 4", "click IntegrationManager ShowStaticAd Heyzap", "click IntegrationManager ShowVideoAds Admob")));
        // Once removeads is 1, every ad except the rewarded video must be suppressed.
        PlayerPrefs.SetInt("removeads", 1);
        string log = Run("click IntegrationManager OnPlayAd 1", "click IntegrationManager OnPauseAds 1", "click IntegrationManager OnHomeAds 1",
            "click IntegrationManager OnReplayAds 1", "click IntegrationManager OnExitAds 1", "click IntegrationManager ShowStaticAd Admob",
            "click IntegrationManager ShowVideoAds Unity", "click IntegrationManager ShowRewardedVideoAds Heyzapp");
        Assert.Equal("Heyzap rewarded video", Ads(log));
    }

    [Fact]
    public void ChartboostAdsAndCallbacksReachTheLog()
    {
        Start();
        string log = Run("click IntegrationManager ShowChartBoost_RewardedVideo", "click IntegrationManager ShowChartBoost_Interstitial", "click IntegrationManager ShowMoreGames");
        Assert.Contains("didCacheRewardedVideo: Default", log);
        // The completion callback reports a reward of 0 at the Default location.
        Assert.Contains("didCompleteRewardedVideo: reward 0 at location Default", log);
        Assert.Contains("didDismissRewardedVideo: Default", log);
        Assert.Contains("Chartboost: interstitial at Default", log);
        Assert.Contains("Chartboost: more apps at Default", log);
    }

    [Fact]
    public void PausingSchedulesRemindersAndResumingCancelsThem()
    {
        Start();
        Run("wait 0.1");
        // The short wait lets the initial status text settle before it is read.
        Assert.Equal("Loaded -1", Label("StatusText"));
        string log = Run("pause");
        // Pausing schedules two reminders, with IDs 0 and 1, at 3600 s (one hour) and 86400 s (one
        // day).
        Assert.Contains("Notification 0 in 3600 s: Car Chase - Come Back and get 50 Coins.", log);
        Assert.Contains("Notification 1 in 86400 s: Car Chase - Come Back and get 200 Coins.", log);
        Run("resume");
        // Resuming must leave no scheduled notifications.
        Assert.Empty(SA_Singleton<AndroidNotificationManager>.Instance.scheduled);
        Run("click IntegrationManager StatusTextChange Ready");
        Assert.Equal("Ready", Label("StatusText"));
    }

    [Fact]
    public void OkAndCancelHideThePopUp()
    {
        Start();
        GameObject popUp = IntegrationManager.Instance.PopUp;
        Run("click IntegrationManager OkButtonClick");
        Assert.False(popUp.activeSelf);
        // The pop-up is shown again so the Cancel check starts from a visible pop-up instead of
        // passing trivially.
        popUp.SetActive(true);
        Run("click IntegrationManager CancelButtonClick");
        Assert.False(popUp.activeSelf);
    }

    [Fact]
    public void ShareSendsPictureAndTextToShareIntent()
    {
        Start();
        // The log line names the target package and the combined title and text passed to the
        // share intent.
        Assert.Contains("Share to facebook.katana: Hello Share Intent - This is my text to share", Run("click IntegrationManager ShareFB"));
    }
}
