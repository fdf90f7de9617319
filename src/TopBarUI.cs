/*
 * Top bar of the menus. It shows the saved cash total and opens the store, the more-games panel,
 * the daily bonus, a store rating page in the browser and a watch-video popup. Most buttons play a
 * click through GameController's sound controller whenever one exists, without reading the sound
 * setting. The more-games back button is reached through the UIHandler found in Start, and
 * purchases go to IntegrationManager by product ID.
 */
using UnityEngine;
using UnityEngine.UI;


public class TopBarUI : MonoBehaviour {

    public GameObject storeUI;
    public GameObject backBtn;
    public GameObject cam;

    public GameObject totalCash_txt;
    public GameObject popUp;
    public GameObject MoreGamesPanel;
    public GameObject dailybonus;
    private UIHandler uiHandler;

	// Use this for initialization
	void Start () {
        // Cash is read only here and in later calls to TotalCashUI, so the text shows the old
        // total until TotalCashUI is called again.
        TotalCashUI();

        uiHandler = FindObjectOfType<UIHandler>();
	}

    public void StoreBtnPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();

        }

        
        storeUI.SetActive(true);
        backBtn.SetActive(true);
        // Opening the store also shows the back button and turns off the camera object.
        cam.SetActive(false);
    }

    public void TotalCashUI()
    {
        totalCash_txt.GetComponent<Text>().text = Constants.GetTotalCash().ToString();
    }

    public void MoreGames()
    { 
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();

        }

      
        MoreGamesPanel.SetActive(true);
        // The back button lives on UIHandler, so uiHandler must have been found in Start before
        // this runs.
        uiHandler.backMoreGame.SetActive(true);
    }
    public void dailyBonus()
    {

        dailybonus.SetActive(true);
    }
    public void RateUs()
    {

        if (Singleton<GameController>.Instance.soundController != null)
        {

            Singleton<GameController>.Instance.soundController.ButtonClick();

        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=" +
       "com.example.chasegame");

    }

    public void ExitMoreGamePanel()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();

        }

       
        MoreGamesPanel.SetActive(false);
        uiHandler.backMoreGame.SetActive(false);
        // Closing the panel also hides its back button and requests a static ad.
        IntegrationManager.Instance.ShowStaticAd("Admob");
    }
    public void WatchVideo()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {

            Singleton<GameController>.Instance.soundController.ButtonClick();

        }


        GameObject go = Instantiate(popUp);
        go.GetComponent<PopUp>().setPopUp("Watch Video", "Watch Video to get Cash.", "Watch Video", "watch_video");
        // Passing false for worldPositionStays keeps the popup's own UI layout when it is placed
        // under this bar.
        go.transform.SetParent(this.gameObject.transform, false);

        IntegrationManager.Instance.LogEvent("WatchVideo Button,Click,True");

    }

    public void PurchaseNonConsumable(string InAppID)
    {
        // Logs the stored "removeads" value before handing the ID to IntegrationManager.
        print("remove ads :" + PlayerPrefs.GetInt("removeads"));
        IntegrationManager.Instance.PurchaseNonConsumable(InAppID);
    }

}
