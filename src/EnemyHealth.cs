/*
 * Holds an enemy's health and, in the first frame it is at or below zero, pays out the kill: it
 * notifies the stim, syringe and spawner, sets the death trigger, adds 100 score, destroys the
 * object and adds random reserve ammo to both guns.
 */
using UnityEngine;
using System;
using System.Linq;

public class EnemyHealth : MonoBehaviour
{
    public HealthStim hs;
    public SyringeEffect ts;
    public float health;
    public EnemySpawner enemySpawner;
    public Animator enemyanimator;
    public Score ScoreScript;
    public GameObject ScoreObject;
    public PistolShoot Ps1;
    public ShotgunShooting Ps2;
    public float maxHealth = 100f;


    // Start is called before the first frame update
    void Start()
    {
        health = maxHealth;
        enemyanimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        enemyanimator = enemyanimator != null ? enemyanimator : GetComponentInChildren<Animator>();
        // Searches every object, inactive ones included, for one named MenuManager, only while the
        // field is unset; if none exists, indexing the empty array throws.
        ScoreObject = ScoreObject != null ? ScoreObject : GameObject.FindObjectsOfType<GameObject>(true).Where(x => x.name == "MenuManager").ToArray()[0];
        ScoreScript = ScoreObject.GetComponent<Score>();
        if (health <= 0)
        {
            hs.OnEnemyKill();
            ts.RefillEffectTime();
            enemySpawner.OnEnemyDied();
            enemyanimator.SetTrigger("Dead");
            ScoreScript.scoreValue += 100;

            // Unity destroys the object only after this frame, so the lines below still run.
            Destroy(gameObject);

            enemyanimator.ResetTrigger("Dead");

            // Random.Range(0, 2) returns 0 or 1, so each roll is even: 5 or 6 pistol rounds, 2 or
            // 4 shotgun rounds.
            int pistolBullets = UnityEngine.Random.Range(0, 2) == 0 ? 5 : 6;
            int shotgunBullets = UnityEngine.Random.Range(0, 2) == 0 ? 2 : 4;

            Ps1.bulletBackup += pistolBullets;
            Ps2.bulletBackup += shotgunBullets;
            
            

        }
    }
}
