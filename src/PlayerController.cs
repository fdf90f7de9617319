using UnityEngine;

/// <summary>
/// The player's car: its weapons (0 the gun, 1 the missile launcher) and the pose it starts the
/// level in, which RefreshClicked restores.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public WeaponLauncher[] weaponLauncher;

    Vector3 startPosition;
    Quaternion startRotation;

    void Start()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    public void RefreshClicked()
    {
        transform.position = startPosition;
        transform.rotation = startRotation;
    }
}
