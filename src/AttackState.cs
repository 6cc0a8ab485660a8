using UnityEngine;

/// <summary>
/// The enemy hits the player once every attackDelay while within attackRange, and chases again
/// when the player is farther.
/// </summary>
public class AttackState : State
{
    public ChaseState chaseState;
    public HealthManager playerHealth;
    public float attackRange = 2f;
    public float attackDelay = 1f;
    public float damage = 10f;

    private float attackTimer;

    public override State RunCurrentState()
    {
        if (Vector3.Distance(transform.position, playerHealth.transform.position) > attackRange)
        {
            return chaseState;
        }

        // Scaled time, so a pause or the time stim slows the attacks too. The first hit lands at once.
        attackTimer -= Time.deltaTime;
        if (attackTimer <= 0)
        {
            playerHealth.CurrentHealth -= damage;
            attackTimer = attackDelay;
        }
        return this;
    }
}
