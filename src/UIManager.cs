/*
 * Runs the in-game HUD and the end of a level. Start resolves the player and scene controllers,
 * draws the target counter and loads the time limit and missile count. Update then polls the F and
 * G keys, ticks the countdown and fires the gun at a fixed interval. The control button switches
 * between button and tilt steering through the preference shared with the selector screen. When
 * time runs out, or GameCompleted or GameOver is called, Fading requests an ad, stops the car,
 * fades the screen, freezes time and shows the result prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;


public class UIManager : MonoBehaviour
{
    public GameObject[] PlayerList;
    public RCCCarCamera rccCarCamera;
    public Text TargetStatus_lbl, timer_lbl, cashCollect_lbl;

    bool IsGameStart = false;

    public GameObject pausePanel;

    [HideInInspector]
    public PlayerController playerController;

  

    GameSceneController gameSceneController;


    public GameObject LevelComppleteUI_Prefab, GameOverUI_Prefab;

    public GameObject UIParent;
    public int TotalCashEarn = 0;
    public int TotalTargetKill = 0;
    public GameObject coin_particle;
    public GameObject CoinEffectPos;
    public GameObject controlpanel;
    public Scrollbar playerHealthSlider;

    public Text missileCount_txt;
    public Text EndingMsg_txt;

    WeaponLauncher[] playerWeaponLauncher;

    bool isFire = false;

    float fireTimer = 0.0f;
    bool MotionBlurStatus = true;
    public float timerCounter;

    void Start()
    {

        if (Singleton<GameController>.Instance.SelectedLevel == 1)
        {
            controlpanel.SetActive(true);
            print("Activ ku ni ho ra ha");
        }

        
        // Clears the shared completion flag at scene start, because Update skips all input and the
        // countdown while isGameCompleted is true.
        Singleton<GameController>.Instance.cameFromLevelCompleted = 0;
        Singleton<GameController>.Instance.isGameCompleted = false;

        playerController = FindObjectOfType<PlayerController>();
        gameSceneController = FindObjectOfType<GameSceneController>();

        // gameSceneController must be found before these two calls, which read the target total
        // and the time limit from it. Passing 0 just draws the starting count, such as "0/5".
        UITargetStatus(0);
        InitializeTimer();


        IsGameStart = true;

        playerWeaponLauncher = FindObjectOfType<PlayerController>().weaponLauncher;
        MissileCountUI();

        InvokeRepeating("HideBanner", 5.0f, 5.0f);

    }

    void HideBanner()
    {
        AllAds.instance.HideBanner();
    }


    void Update()
    {
        if (Singleton<GameController>.Instance.isGameCompleted)
            return;




        if (Input.GetKeyDown(KeyCode.F))
        {
            FireBtn(true);
        }
        else if (Input.GetKeyUp(KeyCode.F))

        {
            FireBtn(false);
        }


        if (Input.GetKey(KeyCode.G))
        {
            MissileBtn();
        }



        Timer();

        // Held fire shoots launcher 0 at most once per 0.22 s. Pressed at t=10, the first shot
        // comes on the first frame after 10.22, and each shot restarts the interval.
        if (isFire && playerWeaponLauncher != null && Time.time - fireTimer > 0.22f)
        {
            GogaFire();
            fireTimer = Time.time;
        }
    }

    public void FireBtn(bool val)
    {
        isFire = val;
        if (val)
        {
            // Resetting the timer on press means a tap released within 0.22 s fires nothing.
            fireTimer = Time.time;
        }
    }

    public void GogaFire()
    {
            playerWeaponLauncher[0].Shoot();
    }

    public void RefreshBtn()
    {
        // MotionBlurStatus acts as a one-second lock: blur turns on with the refresh, and further
        // presses are ignored until Delay turns it off again.
        if (MotionBlurStatus)
        {
            playerController.RefreshClicked();

            rccCarCamera.GetComponent<MotionBlur>().enabled = true;
            MotionBlurStatus = false;
            Invoke("Delay", 1.0f);
        }
    }

    void Delay()
    {
        rccCarCamera.GetComponent<MotionBlur>().enabled = false;
        MotionBlurStatus = true;
    }

    public void MissileBtn()
    {

        // Only launcher 1 fires missiles, and only while its isFireMissile is set and the stock is
        // above zero. The count text is refreshed either way, and the stock is not changed here.
        // Holding G calls this every frame.
        if (playerWeaponLauncher[1].isFireMissile)
        {
            if (Constants.GetTotalMissile() > 0)
            {
                playerWeaponLauncher[1].Shoot();
            }
            MissileCountUI();

        }

    }

    void MissileCountUI()
    {
        missileCount_txt.text = Constants.GetTotalMissile().ToString();
    }

    public void CoinParticle()
    {
        GameObject go = Instantiate(coin_particle);
        go.transform.SetParent(CoinEffectPos.transform, false);
        Destroy(go, 1.0f);
    }
    public void GameCompleted()
    {
        StartCoroutine(Fading(LevelComppleteUI_Prefab, 2));

    }

    public void EndingMsg(string val)
    {
        EndingMsg_txt.gameObject.SetActive(true);
        EndingMsg_txt.text = val;
    }
    public void GameOver()
    {
        StartCoroutine(Fading(GameOverUI_Prefab, 1));
    }

    public void ControlSwitchingBtnClicked()
    {
        int currentSelectedControl = PlayerPrefs.GetInt("WhichCarControlSelect", 0);
        // Toggles only between 0 (buttons) and 1 (tilt). Any other stored value, such as 2 for the
        // steering wheel, takes the else branch and becomes 0.
        if (currentSelectedControl == 0)
        {
            PlayerPrefs.SetInt("WhichCarControlSelect", 1);
        }
        else
        {
            PlayerPrefs.SetInt("WhichCarControlSelect", 0);
        }
        ControlSwitching();
    }
    void ControlSwitching()
    {
        print("Control Switching call ");
        int currentSelectedControl = PlayerPrefs.GetInt("WhichCarControlSelect", 0);
        if (currentSelectedControl == 0)
        {
            ButtonsControl();
        }
        else
        {
            TiltControl();
        }
    }

    public void ButtonsControl()
    {

        // Buttons mode sets tilt sensitivity to 0.01, against 2 in tilt mode. On level 1, choosing
        // either scheme hides the control panel that Start showed.
        playerController.gameObject.GetComponent<RCCCarControllerV2>().gyroTiltMultiplier = 0.01f;
        SetValues(false, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 0);

        if (Singleton<GameController>.Instance.SelectedLevel == 1)
        {
            controlpanel.SetActive(false);
            print("Buttons");
        }
       
    }

   

    public void TiltControl()
    {

        playerController.gameObject.GetComponent<RCCCarControllerV2>().gyroTiltMultiplier = 2f;
        SetValues(true, false);
        PlayerPrefs.SetInt("WhichCarControlSelect", 1);

        if (Singleton<GameController>.Instance.SelectedLevel == 1)
        {
            controlpanel.SetActive(false);
            print("Tilt");
        }
    }

    void SetValues(bool tilt, bool steering)
    {
        playerController.gameObject.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = tilt;
        playerController.gameObject.GetComponent<RCCCarControllerV2>().steeringWheelControl = steering;
    }

    IEnumerator Fading(GameObject objPrefab, int val)
    {

        if (val == 1)
        {
            // Game over (val 1) picks an ad by a roll from 0 to 99. Values 1 to 25 take the
            // rewarded-video call, while 0 and 26 to 99 take the other. Level complete (val 2)
            // always takes the second call.
            int rno = UnityEngine.Random.Range(0, 100);
            if (rno > 0 && rno <= 25)
            {
                IntegrationManager.Instance.ShowChartBoost_RewardedVideo();
            }
            else
            {
                IntegrationManager.Instance.ShowVideoAds("Unity");
            }
        }
        else if (val == 2)
        {
            IntegrationManager.Instance.ShowVideoAds("Unity");
        }


        playerController.gameObject.GetComponent<RCCCarControllerV2>().enabled = false;
        playerController.enabled = false;


        yield return new WaitForSeconds(0f);



        Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
        Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0f;
        // BeginFade(1) returns the fade duration, which the coroutine waits out before showing the
        // result.
        float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);

        yield return new WaitForSeconds(fadeTime);

        Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

        // Time is frozen only after the wait, because WaitForSeconds runs on scaled time and would
        // never finish at a timeScale of 0.
        Time.timeScale = 0;
        GameObject go = Instantiate(objPrefab);
        go.transform.SetParent(UIParent.transform, false);



    }

    public void UITargetStatus(int val)
    {

        TotalTargetKill += val;

        TargetStatus_lbl.text = TotalTargetKill + "/" + gameSceneController.GetTotalTargetTokill().ToString();
    }

    public void UICollectCash()
    {
        cashCollect_lbl.text = TotalCashEarn.ToString();
    }

    void InitializeTimer()
    {
        timerCounter = gameSceneController.GetTotalTimeTokill();
    }

    void Timer()
    {
        if (!IsGameStart)
            return;

        // Once the counter reaches zero, IsGameStart is cleared, so DelayGameOver runs once and
        // later frames return early. Convert.ToInt16 rounds to the nearest whole number, so 4.6 s
        // shows as 5.
        timerCounter -= Time.deltaTime;
        if (timerCounter <= 0)
        {
            IsGameStart = false;
            DelayGameOver();


        }
        timer_lbl.text = Convert.ToInt16(timerCounter).ToString();
    }

    public void DelayGameOver()
    {
        EndingMsg_txt.enabled = true;
        EndingMsg_txt.text = "You Are failed to complete this misison";
        // GameOver runs 2 seconds later on scaled time, so the message stays visible first.
        Invoke("GameOver", 2);
    }

    public void PauseBtnPressed()
    {
       
       Time.timeScale = 0;
        pausePanel.SetActive(true);

        IntegrationManager.Instance.ShowVideoAds("Unity");

        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.LogEvent("Pause  Button,Click,True");
        }

    }

    public void AdsCalling()
    {
        if (IntegrationManager.Instance != null)
        {
            IntegrationManager.Instance.ShowStaticAd("Heyzapp");
        }
    }
}
