using System.Collections;
using UnityEngine;

public class ProjectileGun : MonoBehaviour
{
    //Bullet
    public GameObject projectilePrefab;
    public float initialProjectileSpeed = 100f;
    public float projectileLifetime = 5f;
    public float firingDelay = 0.5f; // Adjust this value as needed

    //Location
    public Transform gun;
    public GameObject BParent;
    public Transform firePoint;

    private bool isFiring = false;

    private void OnEnable()
    {
        // Clears the flag left set when disabling stopped a burst, which would otherwise block
        // every later shot.
        isFiring = false;
    }

    private void Update()
    {
        // Check if the fire button is pressed and not currently firing
        if (Input.GetButton("Fire1") && !isFiring)
        {
            StartCoroutine(FireContinuous());
        }
    }

    private IEnumerator FireContinuous()
    {
        isFiring = true;

        // Fire projectiles while the fire button is held down
        while (Input.GetButton("Fire1"))
        {
            // The first shot fires immediately and then every firingDelay while the button is
            // held.
            Shoot();
            // Scaled wait, so the loop stalls while timeScale is zero.
            yield return new WaitForSeconds(firingDelay); // Adjust the delay between shots as needed
        }

        isFiring = false;
    }

    private void Shoot()
    {
        // Only exactly normal time scale counts as unpaused; slow motion also cancels shots.
        if (Time.timeScale == 1)
        {
            // Parented to BParent, so projectiles move with that object's transform.
            GameObject projectile = Instantiate(projectilePrefab, firePoint.position, gun.rotation, BParent.transform);
            Rigidbody projectileRigidbody = projectile.GetComponent<Rigidbody>();

            projectileRigidbody.velocity = firePoint.forward * initialProjectileSpeed;
            projectileRigidbody.AddForce(firePoint.forward * projectileLifetime);
            // Each projectile is destroyed after projectileLifetime seconds unless destroyed
            // earlier.
            StartCoroutine(DestroyProjectileAfterTime(projectile, projectileLifetime));
        }
        else
        {
            Debug.Log("Game Paused, Shot cancelled");
        }

    }

    private IEnumerator DestroyProjectileAfterTime(GameObject projectile, float lifetime)
    {
        yield return new WaitForSeconds(lifetime);
        Destroy(projectile);
    }
}
