/*
 * Checks sign-in, stage selection and the play scene by starting the player, sometimes in a given
 * scene. Each test drives the player with click, key, wait and load commands, then reads the log,
 * labels, scene objects and saved preferences. Waits advance the player's clock, so timed
 * behaviour such as delayed sign-in, countdowns, fire intervals and cooldowns is checked by
 * waiting just short of a threshold and then past it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Unlike Obj, which needs at least one match, this returns 0 when no object has the name, so
    /// it can assert that objects are gone.
    /// </summary>
    static int Count(string name)
    {
        return EngineHost.SceneObjects().Count(g => g.name == name);
    }

    [Fact]
    public void SignInFiveSecondsAfterStartReusesSavedAccount()
    {
        PlayerPrefs.SetString("PlayerGPS", "ann@example.com");
        Start();
        // 4.9 seconds is just short of the five-second sign-in delay; the extra 0.2 crosses it.
        // The profile label shows the part of the account before '@'.
        Assert.DoesNotContain("connecting", Run("wait 4.9"));
        Assert.Contains("connecting ann@example.com", Run("wait 0.2"));
        Assert.Equal("ann", Label("ProfileName"));
    }

    [Fact]
    public void SignInSkippedOfflineAndSavedAccountWithoutAtIgnored()
    {
        // A saved account without '@' is not reused. Offline, no sign-in starts in 6 seconds. Once
        // back online, the services button connects with the user name at localhost.
        PlayerPrefs.SetString("PlayerGPS", "ann");
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Assert.DoesNotContain("connecting", Run("wait 6"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Contains("connecting " + Environment.UserName + "@localhost", Run("click PlayServices playerservice"));
    }

    [Fact]
    public void ProfileConnectsThenOpensLeaderboardWithScore()
    {
        Start();
        Assert.Equal("Player Disconnected", Label("ProfileName"));
        // The first profile click connects and saves the account. The second opens the leaderboard
        // with the score read from "TotalPlayerScore".
        Run("click Profile actionOfProfile");
        Assert.Equal(Environment.UserName, Label("ProfileName"));
        Assert.Equal(Environment.UserName + "@localhost", PlayerPrefs.GetString("PlayerGPS"));
        PlayerPrefs.SetInt("TotalPlayerScore", 40);
        Assert.Contains("Leaderboard leaderboard_leaderboard: " + Environment.UserName + "@localhost 40", Run("click Profile actionOfProfile"));
    }

    [Fact]
    public void ProfileConnectFailsOfflineWithCode()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Assert.Contains("failed with code: NETWORK_ERROR", Run("click Profile actionOfProfile"));
        Assert.Equal("Player Disconnected", Label("ProfileName"));
        Assert.False(PlayerPrefs.HasKey("PlayerGPS"));
    }

    [Fact]
    public void StagesOpenUpToSavedProgress()
    {
        PlayerPrefs.SetInt("1_", 3);
        Start("LevelSelection");
        // With progress 3, Stage3 is clickable with its first child hidden, while Stage4 is not
        // clickable and its first child is shown.
        Assert.True(Obj("Stage3").GetComponent<Button>().interactable);
        Assert.False(Obj("Stage3").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Obj("Stage4").GetComponent<Button>().interactable);
        Assert.True(Obj("Stage4").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void PlayHidesBannerAndLoadsChosenStage()
    {
        Start("LevelSelection");
        // Choosing stage 2 shows the loading object at once; after 0.1 seconds the stage is loaded
        // and shows four targets.
        string log = Run("click LevelUI Play 2");
        Assert.Contains("Admob banner hidden", log);
        Assert.Contains("Sound: ClickSound", log);
        Assert.True(Obj("Loading").activeSelf);
        Run("wait 0.1");
        Assert.Equal("0/4", Label("Targets"));
    }

    [Fact]
    public void BackButtonAndEscapeLoadMissionSelection()
    {
        Start("LevelSelection");
        // The back button needs a short wait before the level UI is gone; after Escape it is
        // already gone.
        Run("click LevelUI BackClicked", "wait 0.1");
        Assert.Equal(0, Count("LevelUI"));
        Run("load LevelSelection", "key Escape");
        Assert.Equal(0, Count("LevelUI"));
    }

    [Fact]
    public void MissionStartsWithTargetsTimeMissilesAndHidesBanner()
    {
        Start("PlayScene");
        Assert.True(Obj("ControlPanel").activeSelf);
        // The default mission has three targets, a 60-second timer and the starting stock of three
        // missiles. The banner is hidden only within the first five seconds, not at load.
        Assert.Equal("0/3", Label("Targets"));
        Assert.Equal("60", Label("Timer"));
        Assert.Equal("3", Label("Missiles"));
        Assert.Contains("Admob banner hidden", Run("wait 5"));
    }

    [Fact]
    public void CountdownRunningOutEndsInGameOver()
    {
        Start("PlayScene");
        // After 60 seconds the failure message is set. Within four more seconds a video ad is
        // requested from one of two providers, the game-over panel shows and time stops.
        Run("wait 60");
        Assert.Equal("You Are failed to complete this misison", Label("EndingMsg"));
        string log = Run("wait 4");
        Assert.True(log.Contains("Unity video") || log.Contains("Chartboost: rewarded video"));
        Assert.True(Obj("GameOver(Clone)").activeInHierarchy);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void KillTallyReachingTargetCompletesLevelOnce()
    {
        Start("PlayScene");
        // Three kills complete the level and unlock level 2. A further kill after completion still
        // leaves cash and score at 500, so the reward is paid once.
        Assert.Contains("Unity video", Run("click UIManager UITargetStatus 3", "wait 2"));
        Assert.True(Obj("LevelComplete(Clone)").activeInHierarchy);
        Assert.StartsWith("Mission Completed", Label("EndingMsg"));
        Assert.Equal(2, Game.GetUnlockLevels());
        Run("click UIManager UITargetStatus 1", "wait 0.1");
        Assert.Equal(500, Constants.GetTotalCash());
        Assert.Equal(500, Constants.GetTotalScore());
        Run("click UIManager UICollectCash", "click UIManager CoinParticle");
        Assert.Equal("500", Label("CashCollected"));
        Assert.True(Obj("CoinParticle(Clone)").activeInHierarchy);
    }

    [Fact]
    public void GunFiresEveryIntervalWhileHeld()
    {
        Start("PlayScene");
        // Holding fire for 0.5 seconds makes two bullets. After release, 1.1 seconds clears them,
        // and holding F for 0.5 seconds gives the same two.
        Run("click UIManager FireBtn true", "wait 0.5");
        Assert.Equal(2, Count("Bullet(Clone)"));
        Run("click UIManager FireBtn false", "wait 1.1");
        Assert.Equal(0, Count("Bullet(Clone)"));
        Run("key F 0.5");
        Assert.Equal(2, Count("Bullet(Clone)"));
    }

    [Fact]
    public void MissilesSpendStockUntilNoneLeft()
    {
        Start("PlayScene");
        Run("click UIManager MissileBtn");
        Assert.Equal("2", Label("Missiles"));
        // The button fired one missile, holding G fired another and the button fired the last, so
        // three exist and none are left.
        Run("key G 1.2", "click UIManager MissileBtn");
        Assert.Equal(3, Count("Missile(Clone)"));
        Assert.Equal("0", Label("Missiles"));
    }

    [Fact]
    public void RefreshPutsCarBackAndIgnoresPressesForASecond()
    {
        Start("PlayScene");
        Transform car = Obj("Car").transform;
        MotionBlur blur = Obj("Camera").GetComponent<MotionBlur>();
        car.position = new Vector3(5f, 0f, 0f);
        // The first press resets the car and turns on motion blur. A second press at once is
        // ignored; after one second the blur is off and presses work again.
        Run("click UIManager RefreshBtn");
        Assert.Equal(0f, car.position.x);
        Assert.True(blur.enabled);
        car.position = new Vector3(5f, 0f, 0f);
        Run("click UIManager RefreshBtn");
        Assert.Equal(5f, car.position.x);
        Run("wait 1");
        Assert.False(blur.enabled);
        Run("click UIManager RefreshBtn");
        Assert.Equal(0f, car.position.x);
    }

    [Fact]
    public void SteeringModesSetTheCarController()
    {
        Start("PlayScene");
        RCCCarControllerV2 car = Obj("Car").GetComponent<RCCCarControllerV2>();
        // Tilt steering uses the accelerometer with a multiplier of 2 and hides the control panel.
        // Switching back saves choice 0; wheel steering saves 2 and removes the settings object.
        Run("click UIManager TiltControl");
        Assert.True(car.useAccelerometerForSteer);
        Assert.Equal(2f, car.gyroTiltMultiplier);
        Assert.False(Obj("ControlPanel").activeSelf);
        Run("click UIManager ControlSwitchingBtnClicked");
        Assert.False(car.useAccelerometerForSteer);
        Assert.Equal(0, PlayerPrefs.GetInt("WhichCarControlSelect"));
        Run("click CarControlSettings SteeringControl");
        Assert.True(car.steeringWheelControl && car.enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("WhichCarControlSelect"));
        Assert.Equal(0, Count("CarControlSettings"));
    }

    [Fact]
    public void PauseStopsTimeAndAsksForUnityVideo()
    {
        Start("PlayScene");
        string log = Run("click UIManager PauseBtnPressed");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Obj("PausePanel").activeSelf);
        Assert.Contains("Unity video", log);
        // The expected analytics text has two spaces after Pause and must match exactly.
        Assert.Contains("event Pause  Button,Click,True", log);
    }

    [Fact]
    public void AdsCallingAsksForHeyzapAd()
    {
        Start("PlayScene");
        Assert.Contains("Heyzap interstitial", Run("click UIManager AdsCalling"));
    }
}
