/*
 * Runs a two-shell hitscan shotgun that reloads after every shot. Each frame, Update finds the
 * menu manager and ammo labels by name and counts down the cooldown. While not paused, it
 * refreshes the labels and calls Shoot while the left button is held. Shoot fires only when the
 * cooldown has run out. It plays the fire animation and effects, subtracts two rounds, casts one
 * ray that takes 100 health from objects tagged Enemy, schedules shell ejection and starts Reload.
 * Reload zeroes the magazine at once and refills it 0.6 real-time seconds later, so the bullets >
 * 0 check in Update blocks firing until the refill. Enabling the object with an empty magazine
 * also starts a reload.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using FMOD.Studio;
using FMODUnity;

public class ShotgunShooting : MonoBehaviour
{
    /// <summary>
    /// This is set in Start. Every use checks it for null, so the gun still fires without an
    /// Animator.
    /// </summary>
    private Animator animator;

    public GameObject MenuManagerOb;
    public MenuManager ms;

    public float range;
    public ParticleSystem ps;
    public ParticleSystem Bulletps;
    public GameObject particleObject;
    public int bullets;
    public int bulletBackup;

    public TMP_Text bulletText;
    public TMP_Text bulletBackupText;

    public GameObject ammoTextObj;
    public GameObject ammoBackupTextObj;

    public int ReloadAmount;
    public bool runningReload;

    public float ShootingDelay = 1f; 
    private float delayTime;

    public StudioEventEmitter ShootFX;
    public GameObject shotgunShellPrefab;
    public float shellEjectForce = 5f;

    void Start()
    {
        animator = GetComponent<Animator>(); // Automatically grab the Animator component
        if (animator == null)
        {
            Debug.LogError("Animator component not found. Ensure it's attached to the GameObject.");
        }
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, so animator is still null
        // then and the trigger is skipped.
        if(bullets == 0)
        {
            if (animator != null)
            {
                animator.SetTrigger("ShotgunFire"); // Trigger the shotgun fire animation
            }
            // A coroutine stopped by deactivation can leave runningReload set. Clearing it here
            // lets this reload run.
            runningReload = false;
            StartCoroutine(Reload());
        }

        bulletText.text = bullets.ToString();
        bulletBackupText.text = bulletBackup.ToString();

        
    }

    void Update()
    {
        MenuManagerOb = FindObjectsOfType<GameObject>(true).Where(x => x.name == "MenuManager").ToArray()[0];
        ms = MenuManagerOb.GetComponent<MenuManager>();

        ammoTextObj = FindObjectsOfType<GameObject>(true).Where(x => x.name == "AmmoText").ToArray()[0];
        bulletText = ammoTextObj.GetComponent<TMP_Text>();

        ammoBackupTextObj = FindObjectsOfType<GameObject>(true).Where(x => x.name == "BackupAmmoText").ToArray()[0];
        bulletBackupText = ammoBackupTextObj.GetComponent<TMP_Text>();

        delayTime -= Time.deltaTime;

        if (!ms.Paused)
        {
            bulletText.text = bullets.ToString();
            bulletBackupText.text = bulletBackup.ToString();

            if (Input.GetMouseButton(0) && bullets > 0)
            {
                Shoot();
            }
        }
    }

    IEnumerator Reload()
    {
        if (runningReload) yield break;
        // With an empty backup, Reload exits before zeroing the magazine, so any rounds left stay
        // usable.
        if (bulletBackup == 0) yield break;

        runningReload = true;
        bullets = 0;

        yield return new WaitForSecondsRealtime(0.6f);

        // With ReloadAmount 2 and bulletBackup 7, the magazine gets 2 and backup drops to 5. With
        // bulletBackup 1, it gets 1 and backup drops to 0.
        bullets = bulletBackup - ReloadAmount >= 0 ? ReloadAmount : bulletBackup;
        bulletBackup -= bullets;

        runningReload = false;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * range);
    }

    public void Shoot()
    {
        if (delayTime <= 0)
        {

            if (animator != null)
            {
                animator.SetTrigger("ShotgunFire"); // Trigger the shotgun fire animation
            }

            // Each shot uses two rounds, matching the two shells ejected later.
            bullets -= 2;
            ShootFX.Play();
            ps.Play();
            Bulletps.Play();
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, range))
            {
                Instantiate(particleObject, hit.point, Quaternion.identity);
                if (hit.collider.tag == "Enemy")
                {
                    hit.collider.gameObject.GetComponent<EnemyHealth>().health -= 100; //dps
                }
            }
            // The 0.45-second delay uses scaled time, unlike the reload wait.
            StartCoroutine(DelayedEjectShells()); // Sync shell ejects
            delayTime = ShootingDelay;
            // Reload runs immediately after each shot. If one is already running, the
            // runningReload guard makes this call end at once.
            StartCoroutine(Reload());
        }
        
        
    }
    private IEnumerator DelayedEjectShells()
    {
        yield return new WaitForSeconds(0.45f);
        EjectShells(); // Call the shell-eject logic
    }
    private void EjectShells()
    {
        // Eject two shells from both sides
        for (int i = 0; i < 2; i++)
        {
            // The first shell spawns 0.3 units to the right and the second 0.3 units to the left.
            GameObject shell = Instantiate(shotgunShellPrefab, transform.position + (transform.right * (i == 0 ? 0.3f : -0.3f)), Quaternion.identity);
            Rigidbody shellRigidbody = shell.GetComponent<Rigidbody>();
            if (shellRigidbody != null)
            {
                // Add outward, slightly upward, and slightly backward force
                float randomTilt = Random.Range(-0.5f, 0.5f); // Adjust tilt for natural look
                // Only the spawn position differs by side. Both shells use this same formula, with
                // their own random tilt. At tilt 0, the vector (0, 1.5, -0.3) has length about
                // 1.53 and normalizes to about (0, 0.98, -0.20).
                Vector3 ejectionDirection = (transform.up * 1.5f) + (transform.right * randomTilt) + (-transform.forward * 0.3f); // Upward, sideways, and slightly backward
                // After normalizing, the impulse always has magnitude shellEjectForce, whatever
                // the tilt.
                ejectionDirection.Normalize(); // Normalize for consistency
                shellRigidbody.AddForce(ejectionDirection * shellEjectForce, ForceMode.Impulse);
                Debug.Log($"Applied force: {ejectionDirection * shellEjectForce}");
            }
            else
            {
                Debug.LogError("No Rigidbody component found on the shell prefab.");
            }
        }
    }
}
