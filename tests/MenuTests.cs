/*
 * Checks the main menu and the saved-value helpers. Each test starts from the fresh state the base
 * class builds, sets saved values or starts the player, and then clicks top-bar and popup buttons.
 * It asserts on the printed log, labels, active objects and preferences; Run returns only what its
 * own commands printed, so the absence checks cover just those clicks.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SoundSwitchGovernsClickAndMusicPlaysWhenOn()
    {
        Assert.Contains("Sound: Music", Start());
        // A sound flag of 1 turns the click sound off and 0 turns it back on.
        Constants.setSound(1);
        Assert.DoesNotContain("Sound: ClickSound", Run("click TopBar StoreBtnPressed"));
        Constants.setSound(0);
        Assert.Contains("Sound: ClickSound", Run("click TopBar StoreBtnPressed"));
    }

    [Fact]
    public void MusicSwitchedOffStaysSilent()
    {
        // Music is switched off before Start, so no music line may appear while the menu loads.
        Constants.setMusic(1);
        Assert.False(Constants.isMusicOn());
        Assert.DoesNotContain("Sound: Music", Start());
    }

    [Fact]
    public void MissileStockStartsAtThreeAddsAndClampsAtZero()
    {
        // SetTotalMissile adds to the stock rather than replacing it: 3 + 2 gives 5, and 5 - 9
        // would give -4 but is held at 0.
        Assert.Equal(3, Constants.GetTotalMissile());
        Constants.SetTotalMissile(2);
        Assert.Equal(5, Constants.GetTotalMissile());
        Constants.SetTotalMissile(-9);
        Assert.Equal(0, Constants.GetTotalMissile());
    }

    [Fact]
    public void CashAddsClampsAtZeroAndShowsInTopBar()
    {
        Constants.SetTotalCash(120);
        Start();
        Assert.Equal("120", Label("Cash"));
        // 120 - 500 would give -380 but is held at 0; clicking the cash display refreshes the
        // label.
        Constants.SetTotalCash(-500);
        Run("click TopBar TotalCashUI");
        Assert.Equal("0", Label("Cash"));
    }

    [Fact]
    public void ScoreIsKeptApartFromCashAndSubmitted()
    {
        // Score and cash are stored apart, so a score of 70 leaves cash at 0.
        Constants.SetTotalScore(70);
        Assert.Equal(70, Constants.GetTotalScore());
        Assert.Equal(0, Constants.GetTotalCash());
        Start();
        Assert.Contains("score 70 submitted to leaderboard_leaderboard", Run("click Profile actionOfProfile"));
    }

    [Fact]
    public void BeatingTheHighestLevelUnlocksTheNextUpToTen()
    {
        Start();
        Game.SetUnlockLevels();
        Game.SetUnlockLevels();
        Assert.Equal(2, Game.GetUnlockLevels());
        // Saved progress of 10 under "1_" with level 10 chosen stays at 10, the upper bound.
        PlayerPrefs.SetInt("1_", 10);
        Game.SelectedLevel = 10;
        Game.SetUnlockLevels();
        Assert.Equal(10, Game.GetUnlockLevels());
        // Unlocking mission 2 writes its "Mission_2" key, and with mission 2 selected the count
        // reads 1.
        Game.SelectedMission = 2;
        Game.MissionUnLock();
        Assert.Equal(1, Game.GetUnlockLevels());
        Assert.True(PlayerPrefs.HasKey("Mission_2"));
    }

    [Fact]
    public void StoreOpensWithBackButtonAndHidesMenuCamera()
    {
        Start();
        Run("click TopBar StoreBtnPressed");
        Assert.True(Obj("Store").activeSelf && Obj("StoreBack").activeSelf);
        Assert.False(Obj("MenuCamera").activeSelf);
    }

    [Fact]
    public void MoreGamesOpensAndClosingAsksForAdmobAd()
    {
        Start();
        Run("click TopBar MoreGames");
        Assert.True(Obj("MoreGames").activeSelf && Obj("MoreGamesBack").activeSelf);
        Assert.Contains("Admob interstitial", Run("click TopBar ExitMoreGamePanel"));
        Assert.False(Obj("MoreGames").activeSelf || Obj("MoreGamesBack").activeSelf);
    }

    [Fact]
    public void DailyBonusOpens()
    {
        Start();
        Run("click TopBar dailyBonus");
        Assert.True(Obj("DailyBonus").activeSelf);
    }

    [Fact]
    public void RateUsOpensStorePage()
    {
        Start();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.chasegame", Run("click TopBar RateUs"));
    }

    [Fact]
    public void WatchVideoPopUpAsksForRewardedVideoAndCashPopUpLeadsToStore()
    {
        Start();
        Assert.Contains("event WatchVideo Button,Click,True", Run("click TopBar WatchVideo"));
        Assert.Equal("Watch Video", Label("Title"));
        Assert.Contains("Unity rewarded video", Run("click PopUp(Clone) ButtonClicked"));
        // A popup closed with its close button leaves the store shut. The next popup from the same
        // callback is titled NOT ENOUGH CASH, and its main button opens the store.
        Run("click IntegrationManager callbackPopUp", "click PopUp(Clone) CloseClicked");
        Assert.False(Obj("Store").activeSelf);
        Run("click IntegrationManager callbackPopUp");
        Assert.Equal("NOT ENOUGH CASH", Label("Title"));
        Run("click PopUp(Clone) ButtonClicked");
        Assert.True(Obj("Store").activeSelf);
    }

    [Fact]
    public void PurchasesAnswerUnpaid()
    {
        Start();
        string log = Run("click TopBar PurchaseNonConsumable removeads", "click IntegrationManager PurchaseConsumable cash1");
        Assert.Contains("non-consumable removeads not paid", log);
        Assert.Contains("consumable cash1 not paid", log);
        // Even with test purchases switched on, the answer is still not paid and removeads stays
        // 0.
        IntegrationManager.Instance.TestInAppPurchases = true;
        Assert.Contains("test purchase not paid", Run("click IntegrationManager PurchaseNonConsumable removeads"));
        Assert.Equal(0, PlayerPrefs.GetInt("removeads"));
    }
}
