/*
 * Five seconds after the scene starts, tries a Google Play sign-in if the device has a network,
 * reusing the account saved under "PlayerGPS" when it contains "@".
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class PlayServiceStartup : MonoBehaviour
{
    public Image Bar;
    AsyncOperation LevelOp;


    // Use this for initialization
    void Start()
    {
        // Invoke finds the method by its name string, so renaming playerservice silently stops
        // this call.
        Invoke("playerservice",5);

    }
    public void playerservice()
    {

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (PlayerPrefs.HasKey("PlayerGPS") && PlayerPrefs.GetString("PlayerGPS").Contains("@"))
            {
                SA_Singleton<GooglePlayConnection>.Instance.Connect(PlayerPrefs.GetString("PlayerGPS"));
            }
            else
            {
                SA_Singleton<GooglePlayConnection>.Instance.Connect();
            }
        }

    }
}
