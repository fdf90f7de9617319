/*
 * Builds the game's scenes in code: Register names the app and adds one builder per scene, and
 * EngineHost runs a builder when its scene loads. MissionSelection is built from Persistent alone,
 * and the other three builders call it first. So the game controller, its sound objects and the
 * integration manager exist whichever scene is loaded first. Builders wire component fields
 * directly, and LoadScene wakes objects only after the builder returns, so those fields are set
 * before any Awake or OnEnable. Prefab takes an object out of the scene tree, so it stays inert
 * until Instantiate clones it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The game's scenes, built in code as the scene files would hold them; the art is left blank.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Application.bundleIdentifier = "com.example.chasegame";
        Application.productName = "Car Chase";
        // The order of these calls gives the build indices, MainMenu 0 to PlayScene 3, which are
        // used when LoadLevel gets a number.
        EngineHost.AddScene("MainMenu", MainMenu);
        EngineHost.AddScene("MissionSelection", Persistent);
        EngineHost.AddScene("LevelSelection", LevelSelection);
        EngineHost.AddScene("PlayScene", PlayScene);
    }

    /// <summary>
    /// A child is attached with worldPositionStays false, and an object made without a parent stays
    /// a root of the scene.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Removing the new object from the scene roots keeps it out of searches, Show and frames; it
    /// serves only as a template for Instantiate.
    /// </summary>
    static GameObject Prefab(string name)
    {
        return EngineHost.Prefab(new GameObject(name));
    }

    static GameObject PopUpPrefab()
    {
        // The labels are children of the pop-up, so a clone gets its own labels and the PopUp's
        // text fields point at them.
        GameObject go = Prefab("PopUp");
        PopUp popUp = go.AddComponent<PopUp>();
        popUp.title_txt = Label("Title", go);
        popUp.message_txt = Label("Message", go);
        popUp.button_txt = Label("ButtonText", go);
        return go;
    }

    // The objects every scene holds, so that any scene can be loaded first; later copies remove
    // themselves.
    static void Persistent()
    {
        GameController gameController = Obj("GameController").AddComponent<GameController>();
        // Sound and its two audio sources are children of the GameController object, so they stay
        // or go with it on a scene load.
        GameObject sound = Obj("Sound", gameController.gameObject);
        gameController.soundController = sound.AddComponent<SoundController>();
        // Added disabled, so frames send it no Update and its alpha stays at 1 until something
        // enables it.
        sound.AddComponent<Fading>().enabled = false;
        gameController.soundController.clickSound = Obj("ClickSound", sound).AddComponent<AudioSource>();
        gameController.soundController.music = Obj("Music", sound).AddComponent<AudioSource>();

        GameObject integration = Obj("IntegrationManager");
        // The tag lets GameObject.FindGameObjectWithTag("Admob") find this object.
        integration.tag = "Admob";
        IntegrationManager manager = integration.AddComponent<IntegrationManager>();
        // AllAds prints the matching one of these IDs with each ad it is asked for.
        manager.AdmobBannerID = "admob-banner-id";
        manager.AdmobInterstetialID = "admob-interstitial-id";
        manager.HeyzappID = "heyzap-id";
        manager.UnityAds = "unity-ads-id";
        manager.AnalyticsID = "UA-0000000-1";
        manager.Analytics = integration.AddComponent<GoogleAnalyticsV4>();
        manager.StatusTexts = Label("StatusText", integration);
        manager.parent = Obj("Canvas", integration);
        manager.PopUp = PopUpPrefab();
        manager.PopUpMessage = manager.PopUp.GetComponent<PopUp>().message_txt;
        // Two entries: 3600 seconds (one hour) with Rewards 50, and 86400 seconds (one day) with
        // Rewards 200.
        manager.notificationmanager = new[]
        {
            new IntegrationManager.NotificationManager { Seconds = 3600, Rewards = 50 },
            new IntegrationManager.NotificationManager { Seconds = 86400, Rewards = 200 }
        };
    }

    static void MainMenu()
    {
        Persistent();
        TopBarUI topBar = Obj("TopBar").AddComponent<TopBarUI>();
        // Store, the back buttons, MoreGames and DailyBonus start inactive; activating one later
        // is what wakes its scripts.
        topBar.storeUI = Obj("Store", null, false);
        topBar.backBtn = Obj("StoreBack", null, false);
        topBar.cam = Obj("MenuCamera");
        topBar.totalCash_txt = Label("Cash", topBar.gameObject).gameObject;
        // TopBar has its own pop-up prefab, separate from IntegrationManager's.
        topBar.popUp = PopUpPrefab();
        topBar.MoreGamesPanel = Obj("MoreGames", null, false);
        topBar.dailybonus = Obj("DailyBonus", null, false);
        Obj("UIHandler").AddComponent<UIHandler>().backMoreGame = Obj("MoreGamesBack", null, false);

        LeaderBoardManager profile = Obj("Profile").AddComponent<LeaderBoardManager>();
        profile.UserIcon = Obj("ProfileIcon", profile.gameObject).AddComponent<Image>();
        profile.UserName = Label("ProfileName", profile.gameObject);
        profile.defaultTexture = new Texture2D(64, 64);
        Obj("PlayServices").AddComponent<PlayServiceStartup>();
    }

    static void LevelSelection()
    {
        Persistent();
        LevelUIController levels = Obj("LevelUI").AddComponent<LevelUIController>();
        // Ten stages. stagesArray holds each stage's Lock child, not the stage itself, so index i
        // is the lock of Stage(i + 1).
        levels.stagesArray = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject stage = Obj("Stage" + (i + 1), levels.gameObject);
            stage.AddComponent<Button>();
            levels.stagesArray[i] = Obj("Lock", stage);
        }
        levels.loadingPanel = Obj("Loading", levels.gameObject, false);
    }

    static void PlayScene()
    {
        Persistent();
        GameObject car = Obj("Car");
        PlayerController player = car.AddComponent<PlayerController>();
        RCCCarControllerV2 carController = car.AddComponent<RCCCarControllerV2>();
        // The car controller starts disabled, so it gets no Start or Update until something
        // enables it.
        carController.enabled = false;
        // Index 0 is the gun (a shot at most every 0.1 s, each living 1 s); index 1 is the missile
        // launcher (0.5 s and 2 s).
        player.weaponLauncher = new[] { Launcher("Gun", car, false, 0.1f, 1f), Launcher("MissileLauncher", car, true, 0.5f, 2f) };

        GameSceneController rules = Obj("GameScene").AddComponent<GameSceneController>();
        // Indexed by SelectedLevel - 1 in GameSceneController: level 1 needs 3 kills and gives 60
        // seconds, level 10 needs 12 and gives 150. Both arrays match the ten stages of
        // LevelSelection.
        rules.levelTargets = new[] { 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
        rules.levelSeconds = new[] { 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };

        GameObject camera = Obj("Camera");
        camera.AddComponent<MotionBlur>().enabled = false;
        Obj("CarControlSettings").AddComponent<CarControlSettings>().carControllerObj = carController;

        UIManager ui = Obj("UIManager").AddComponent<UIManager>();
        // The car camera goes on the same Camera object as the disabled MotionBlur.
        ui.rccCarCamera = camera.AddComponent<RCCCarCamera>();
        ui.UIParent = Obj("Canvas");
        ui.TargetStatus_lbl = Label("Targets", ui.UIParent);
        ui.timer_lbl = Label("Timer", ui.UIParent);
        ui.cashCollect_lbl = Label("CashCollected", ui.UIParent);
        ui.missileCount_txt = Label("Missiles", ui.UIParent);
        ui.EndingMsg_txt = Label("EndingMsg", ui.UIParent);
        ui.pausePanel = Obj("PausePanel", ui.UIParent, false);
        ui.controlpanel = Obj("ControlPanel", ui.UIParent, false);
        ui.playerHealthSlider = Obj("Health", ui.UIParent).AddComponent<Scrollbar>();
        ui.CoinEffectPos = Obj("CoinEffectPos", ui.UIParent);
        ui.LevelComppleteUI_Prefab = Prefab("LevelComplete");
        ui.GameOverUI_Prefab = Prefab("GameOver");
        ui.coin_particle = Prefab("CoinParticle");
        // GameSceneController pays out the value this field holds at the win, as both cash and
        // score.
        ui.TotalCashEarn = 500;
    }

    static WeaponLauncher Launcher(string name, GameObject car, bool missile, float fireInterval, float flightTime)
    {
        // Each launcher is a child of the car, and its projectile prefab is cloned for each shot.
        WeaponLauncher launcher = Obj(name, car).AddComponent<WeaponLauncher>();
        launcher.isFireMissile = missile;
        launcher.fireInterval = fireInterval;
        launcher.flightTime = flightTime;
        launcher.projectile = Prefab(missile ? "Missile" : "Bullet");
        return launcher;
    }
}
