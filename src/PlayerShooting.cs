/*
 * Runs an automatic hitscan gun. Update counts down the fire cooldown. While the MenuManager
 * reference says the game is not paused, Update refreshes the ammo labels, calls Shoot on every
 * frame the left button is held and starts Reload on R. Shoot fires only after delayTime reaches
 * zero, then resets it to ShootingDelay. With 0.1, that allows at most about ten shots a second.
 * Shoot spawns the impact object and takes 20 health from objects tagged Enemy. Reload drops the
 * current magazine and refills it from bulletBackup after 0.6 real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;
using FMOD.Studio;
using FMODUnity;

public class PlayerShooting : MonoBehaviour
{
    
    /// <summary>
    /// This reference is not looked up here, so it must be assigned in the Inspector, or Update
    /// cannot read Paused.
    /// </summary>
    public MenuManager ms;
    

    public float range;
    public ParticleSystem ps;
    public GameObject particleObject;
    public int bullets;
    public int bulletBackup;

    public GameObject ammoTextObj;
    public GameObject ammoBackupTextObj;
    public TMP_Text bulletText;
    public TMP_Text bulletBackupText;

    public int ReloadAmount;
    public bool runningReload;

    
    public float ShootingDelay = 0.1f;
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
    }
    

    // Update is called once per frame
    void Update()
    {
        // The labels are found by name every frame. Indexing [0] throws if no object with that
        // name exists.
        ammoTextObj = FindObjectsOfType<GameObject>(true).Where(x => x.name == "AmmoText").ToArray()[0];
        bulletText = ammoTextObj.GetComponent<TMP_Text>();

         ammoBackupTextObj = FindObjectsOfType<GameObject>(true).Where(x => x.name == "BackupAmmoText").ToArray()[0];
        bulletBackupText = ammoBackupTextObj.GetComponent<TMP_Text>();

        delayTime -= Time.deltaTime;
        if (!ms.Paused)
        {
            // The labels are refreshed only while unpaused, so during a pause they keep their last
            // values.
            bulletText.text = bullets.ToString();
            bulletBackupText.text = bulletBackup.ToString();

            // GetMouseButton stays true while the button is held, which gives continuous fire. The
            // cooldown in Shoot limits the rate.
            if (Input.GetMouseButton(0) && bullets > 0)
            {
                Shoot();
            }

            if (bullets <= ReloadAmount-1 && Input.GetKeyDown(KeyCode.R))
            {
                StartCoroutine(Reload());
            }
        }
    }

    IEnumerator Reload(){
        if (runningReload) yield break;
        if(bulletBackup == 0) yield break;

        runningReload = true;
        bullets = 0;
        ReloadFX.Play();

        yield return new WaitForSecondsRealtime(0.6f);

        // With ReloadAmount 30 and bulletBackup 45, the magazine gets 30 and 15 remain in backup.
        // With bulletBackup 10, it gets all 10.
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
                Debug.Log(hit.collider.name);
                Instantiate(particleObject, hit.point, Quaternion.identity);
                if (hit.collider.tag == "Enemy")
                {
                    hit.collider.gameObject.GetComponent<EnemyHealth>().health -= 20; //dps
                }
            }
            delayTime = ShootingDelay;
        }
        
        
    }
    
}
