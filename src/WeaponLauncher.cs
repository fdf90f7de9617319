using UnityEngine;

/// <summary>
/// Fires its projectile no sooner than fireInterval after the last shot. A missile launcher's shot
/// spends one missile.
/// </summary>
public class WeaponLauncher : MonoBehaviour
{
    public bool isFireMissile;
    public GameObject projectile;
    public float fireInterval = 0.1f, flightTime = 1.0f;

    float lastShotTime = float.NegativeInfinity;

    public void Shoot()
    {
        if (Time.time - lastShotTime < fireInterval)
        {
            return;
        }
        lastShotTime = Time.time;

        GameObject shot = Instantiate(projectile, transform.position, transform.rotation);
        Destroy(shot, flightTime);

        if (isFireMissile)
        {
            Constants.SetTotalMissile(-1);
        }
    }
}
