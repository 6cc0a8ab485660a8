/*
 * While the starting stim pack object exists, the blind system stays active every frame; once the
 * pack is gone, its particles are cleared and it is hidden.
 */
using UnityEngine;

public class StartStim : MonoBehaviour
{
    public ParticleSystem blindeffect;
    public GameObject blindsystem;
    public GameObject StartingStimPack;

    void Start()
    {
    }

    void Update()
    {
        if (StartingStimPack != null)
        {
            IsBlinded();
        }
        if (StartingStimPack == null)
        {
            NoBlind();
        }
    }

    public void IsBlinded()
    {
        blindsystem.SetActive(true);
    }

    public void NoBlind()
    {
        blindeffect.Clear();
        blindsystem.SetActive(false);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "StartingStimPack")
        {
            // Destroying the pack makes Update switch to NoBlind on later frames.
            Destroy(StartingStimPack);
            GetComponent<HealthManager>().CurrentHealth = 100;
        }
    }
}
