using UnityEngine;

/// <summary>
/// Screen fade: alpha moves towards 1 (fade out) or 0 (fade in) at fadeSpeed per second.
/// </summary>
public class Fading : MonoBehaviour
{
    public float fadeSpeed = 0.8f;
    public float alpha = 1.0f;
    int fadeDir = -1;

    void Update()
    {
        alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Returns the seconds a whole fade takes.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return 1.0f / fadeSpeed;
    }
}
