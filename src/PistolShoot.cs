/*
 * Runs a hitscan pistol that fires once per click. Each frame, Update finds the menu manager and
 * the two ammo labels by name and copies bullets and bulletBackup into the labels. It then counts
 * down the fire cooldown. While the game is not paused, a fresh left click calls Shoot and the R
 * key starts the Reload coroutine. Shoot casts a ray from the main camera, spawns the impact
 * object where the ray hits and takes 20 health from objects tagged Enemy. Reload refills the
 * magazine from bulletBackup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;
using FMOD.Studio;
using FMODUnity;


public class PistolShoot : MonoBehaviour
{

    public GameObject MenuManagerOb;
    public MenuManager ms;

    public float range;
    public ParticleSystem ps;
    public ParticleSystem Bulletps;
    public GameObject particleObject;
    public GameObject ammoTextObj;
    public GameObject ammoBackupTextObj;
    public int bullets;
    public int bulletBackup;
    public TMP_Text bulletText;
    public TMP_Text bulletBackupText;

    public int ReloadAmount;
    public bool runningReload;

    private float delayTime;

    public StudioEventEmitter ShootFX;
    public StudioEventEmitter ReloadFX;

    void Start()
    {  
    }

    private void OnEnable()
    {
        // Clears the flag left set when disabling stopped a running reload, which would otherwise
        // block every later reload.
        runningReload = false;
        // Initialize or refresh UI elements when the object is enabled
        bulletText.text = bullets.ToString();
        bulletBackupText.text = bulletBackup.ToString();
    }


    // Update is called once per frame
    void Update()
    {

        // FindObjectsOfType(true) also returns inactive objects. Indexing [0] throws if no object
        // with this name exists.
        MenuManagerOb = FindObjectsOfType<GameObject>(true).Where(x => x.name == "MenuManager").ToArray()[0];
        ms = MenuManagerOb.GetComponent<MenuManager>();

        ammoTextObj = FindObjectsOfType<GameObject>(true).Where(x => x.name == "AmmoText").ToArray()[0];
        bulletText = ammoTextObj.GetComponent<TMP_Text>();

        ammoBackupTextObj = FindObjectsOfType<GameObject>(true).Where(x => x.name == "BackupAmmoText").ToArray()[0];
        bulletBackupText = ammoBackupTextObj.GetComponent<TMP_Text>();

        bulletText.text = bullets.ToString();
        bulletBackupText.text = bulletBackup.ToString();

        // The cooldown keeps falling below zero while idle, so the next click after a pause fires
        // at once.
        delayTime -= Time.deltaTime;
        
        if (!ms.Paused)
        {
            // GetMouseButtonDown is true only on the frame the button goes down, so holding the
            // button fires a single round.
            if (Input.GetMouseButtonDown(0) && bullets>0)
            {
                Shoot();
            }

            // A reload is allowed only when the magazine is not full. With ReloadAmount 12,
            // bullets must be 11 or fewer.
            if (bullets <= ReloadAmount-1 && Input.GetKeyDown(KeyCode.R))
            {
                StartCoroutine(Reload());
            }
        }
    }

    IEnumerator Reload()
    {
        if (runningReload) yield break;
        if(bulletBackup == 0) yield break;

        runningReload = true;
        // Rounds still in the magazine are dropped, not returned to bulletBackup.
        bullets = 0;
        ReloadFX.Play();

        // The wait runs in real time, so it keeps counting if Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);

        // With ReloadAmount 12 and bulletBackup 20, the magazine gets 12 and 8 stay in backup.
        // With bulletBackup 5, it gets 5 and backup drops to 0.
        bullets = bulletBackup - ReloadAmount >= 0 ? ReloadAmount : bulletBackup;
        bulletBackup -= bullets;

        runningReload = false;
    }

    void OnDrawGizmos() 
    { 
        Gizmos.color = Color.red; 
        Gizmos.DrawRay(Camera.main.transform.position, Camera.main.transform.forward*range); 
    }

    public void Shoot()
    {
        if (delayTime <= 0)
        {
            bullets--;
            ShootFX.Play();
            ps.Play();
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out hit, range))
            {
                Instantiate(particleObject, hit.point, Quaternion.identity);

                if (hit.collider.tag == "Enemy")
                {
                    hit.collider.gameObject.GetComponent<EnemyHealth>().health -= 20;
                }
            }

            // This sets the minimum gap between shots to a quarter second.
            delayTime = 0.25f;
        }
    }
}
