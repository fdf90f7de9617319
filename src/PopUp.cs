using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message pop-up. Its button runs the action it was set up with and closes it; the close button
/// only closes it.
/// </summary>
public class PopUp : MonoBehaviour
{
    public Text title_txt, message_txt, button_txt;

    string action;

    public void setPopUp(string title, string message, string buttonText, string action)
    {
        title_txt.text = title;
        message_txt.text = message;
        button_txt.text = buttonText;
        this.action = action;
    }

    public void ButtonClicked()
    {
        if (action == "StoreButton")
        {
            TopBarUI topBar = FindObjectOfType<TopBarUI>();
            if (topBar != null)
            {
                topBar.StoreBtnPressed();
            }
        }
        else if (action == "watch_video")
        {
            IntegrationManager.Instance.ShowRewardedVideoAds("Unity");
        }
        CloseClicked();
    }

    public void CloseClicked()
    {
        Destroy(gameObject);
    }
}
