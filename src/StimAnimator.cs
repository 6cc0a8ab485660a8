/*
 * Plays or reverses an animation by swapping two Animator triggers and shows or hides a particle
 * object with it; neither call does anything when no animator is assigned.
 */
using UnityEngine;

public class StimAnimator : MonoBehaviour
{
    public Animator animator;
    public bool animating = false;
    private int count;
    public ParticleSystem SPEEEED_effect;
    public GameObject MyParticleSystem;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Animate()
    {
        if(animator != null)
        {
            // Clearing the opposite trigger first stops a pending one from firing after this one.
            animator.ResetTrigger("TriggerReset");
            animator.SetTrigger("Trigger");
            MyParticleSystem.SetActive(true);
        }
    }

    public void StopAnimate()
    {
        if(animator != null)
        {
            animator.ResetTrigger("Trigger");
            animator.SetTrigger("TriggerReset");
            SPEEEED_effect.Clear();
            MyParticleSystem.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!animating)
        {
            count--;
        }
    }
}
