using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// F toggles slow motion. The time budget drains in real seconds while active, and enemy contacts
/// refill it up to maxEffectDuration.
/// </summary>
public class SyringeEffect : MonoBehaviour
{
    public float slowTimeScale = 0.5f; // Adjust this value to control the slow-motion effect
    public float effectDuration = 5f; // Duration of the slow-motion effect (in seconds)
    public float maxEffectDuration = 10f; // Maximum duration the effect can reach after refill
    public float timeRefillPerKill = 2f; // Amount of time refilled per kill

    public string enemyTag = "Enemy"; // Tag for identifying enemies

    public Animator animator;

    private float currentEffectTime;
    private bool isEffectActive;
    private bool isEffectRunning;
    private Coroutine slowDownRoutine;
    public ParticleSystem SPEEEED_effect;
    public GameObject MyParticleSystem;

    void Start()
    {
        // The budget starts at effectDuration and never refills when the effect ends; only
        // RefillEffectTime adds to it.
        currentEffectTime = effectDuration;
    }

    void Update()
    {
        // Check for syringe activation
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (isEffectActive)
            {
                DeactivateSyringeEffect();
            }
            else
            {
                ActivateSyringeEffect();
            }
        }
    }

    void ActivateSyringeEffect()
    {
        if (animator != null)
        {
            animator.ResetTrigger("TriggerReset");
            animator.SetTrigger("Trigger");
            MyParticleSystem.SetActive(true);
        }

        isEffectActive = true;

        // isEffectRunning keeps a second coroutine from starting while one is still draining the
        // budget.
        if (!isEffectRunning)
        {
            slowDownRoutine = StartCoroutine(SlowDownTime());
        }
    }

    void DeactivateSyringeEffect()
    {
        if (animator != null)
        {
            animator.ResetTrigger("Trigger");
            animator.SetTrigger("TriggerReset");
            SPEEEED_effect.Clear();
            MyParticleSystem.SetActive(false);
        }

        isEffectActive = false;
        if (slowDownRoutine != null)
        {
            StopCoroutine(slowDownRoutine);
            slowDownRoutine = null;
        }
        ResetTimeScale();
    }

    IEnumerator SlowDownTime()
    {
        isEffectRunning = true;

        Time.timeScale = slowTimeScale; // Slow down time

        while (isEffectActive && currentEffectTime > 0)
        {
            // Unscaled time is needed because timeScale is lowered. At 0.5, scaled delta would
            // make a 5 s budget last 10 real seconds.
            currentEffectTime -= Time.unscaledDeltaTime; // Keep track of effect time using unscaled delta time
            yield return null;
        }

        // Reached when the budget hits zero. isEffectActive stays true here, so the next F press
        // deactivates rather than activates.
        ResetTimeScale();
    }

    void ResetTimeScale()
    {
        Time.timeScale = 1f; // Reset time scale to normal
        isEffectRunning = false;
        // Min only matters when the budget is above maxEffectDuration, e.g. an effectDuration set
        // higher in the Inspector.
        currentEffectTime = Mathf.Min(currentEffectTime, maxEffectDuration); // Adjust the effect time based on the max duration

        if (animator != null)
        {
            animator.ResetTrigger("Trigger");
            animator.SetTrigger("TriggerReset");
            SPEEEED_effect.Clear();
            MyParticleSystem.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Check if the collided object has the correct tag for an enemy
        if (other.CompareTag(enemyTag) && isEffectActive)
        {
            RefillEffectTime();
        }
    }

    public void RefillEffectTime()
    {
        // Example: 1.5 s left plus 2 s gives 3.5 s. From 9 s, the result caps at 10.
        currentEffectTime += timeRefillPerKill;
        if (currentEffectTime > maxEffectDuration)
        {
            currentEffectTime = maxEffectDuration;
        }
    }
}
