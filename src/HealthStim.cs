using UnityEngine;

/// <summary>
/// While this stim is the selected one, each kill heals the player by half a heart.
/// </summary>
public class HealthStim : MonoBehaviour
{
    public HealthManager playerHealth;
    public float healthPerKill = 10f;

    public void OnEnemyKill()
    {
        // HealthManager clamps the result at MaxHealth.
        if (gameObject.activeInHierarchy)
        {
            playerHealth.CurrentHealth += healthPerKill;
        }
    }
}
