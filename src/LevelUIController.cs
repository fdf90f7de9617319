/*
 * Stage selection screen. Start reads the unlocked level count for the selected mission and opens
 * that many stage buttons. Play records the chosen stage on GameController, hides the banner,
 * shows the loading panel and loads the play scene, while Back and Escape return to mission
 * selection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelUIController : MonoBehaviour {

    public GameObject[] stagesArray;
    public GameObject loadingPanel, StoreUI;
    /// <summary>
    /// The saved progress, read from GameController before the stages are set.
    /// </summary>
    int unlockedLevels =1;

    
	void Start () {
        unlockedLevels = Singleton<GameController>.Instance.GetUnlockLevels();
        
        StartCoroutine(InstantiateStages());

        print("uk : Level Selection");
	}

	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MissionSelection");
            Resources.UnloadUnusedAssets();
        }

	}
	IEnumerator InstantiateStages(){

        Debug.Log("unlocked stages "+unlockedLevels);

        for (int i = 0; i < stagesArray.Length; i++)
        {
            // Indices below the unlocked count are open. With 3 unlocked, stages 0 to 2 have their
            // object hidden and their parent Button interactable, and the rest stay shown and
            // disabled. Each stage object must sit under a Button.
            if (i < unlockedLevels)
            {
                stagesArray[i].SetActive(false);
                stagesArray[i].transform.parent.GetComponent<Button>().interactable = true;
            }
            else
            {
                stagesArray[i].SetActive(true);
                stagesArray[i].transform.parent.GetComponent<Button>().interactable = false;
            }
        }

        yield return new WaitForSeconds(0.2f);
		
    }

    public void Play(int stage)
    {
        Singleton<GameController>.Instance.SelectedLevel = stage;

        GameObject go = GameObject.FindGameObjectWithTag("Admob");
        if (go != null)
        { 
            go.SendMessage("HideBanner");
        }

        // The loading panel appears at once, while the coroutine plays the click and waits before
        // loading.
        StartCoroutine(waitforSound(2));
        loadingPanel.SetActive(true);

    }

    /// <summary>
    /// id selects the scene: 1 is mission selection, 2 the play scene and 3 the main menu, and any
    /// other value only plays the click. The 0.08 s wait gives the click sound a moment before the
    /// scene changes.
    /// </summary>
    IEnumerator waitforSound(int id)
    {

        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {

            Singleton<GameController>.Instance.soundController.ButtonClick();

        }
        yield return new WaitForSeconds(0.08f);
        if (id == 1)
        {
            Application.LoadLevel("MissionSelection");
            Resources.UnloadUnusedAssets();
        }
        else if (id == 2)
        {
            Application.LoadLevel("PlayScene");
            Resources.UnloadUnusedAssets();
        }
        else if (id == 3)
        {
            Application.LoadLevel("MainMenu");
            Resources.UnloadUnusedAssets();
        }


    }

    public void BackClicked()
    {

        StartCoroutine(waitforSound(1));

    }


}
