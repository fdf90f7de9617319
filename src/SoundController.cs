using UnityEngine;

/// <summary>
/// Plays the music and the button click, each only while its switch in Constants is on.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource clickSound, music;

    void Start()
    {
        if (Constants.isMusicOn())
        {
            music.Play();
        }
    }

    public void ButtonClick()
    {
        if (Constants.isSoundOn())
        {
            clickSound.Play();
        }
    }
}
