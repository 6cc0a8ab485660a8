using UnityEngine;

/// <summary>
/// The enemy walks toward the player and starts attacking once within attackRange.
/// </summary>
public class ChaseState : State
{
    public AttackState attackState;
    public Transform player;
    public float speed = 2f;
    public float attackRange = 2f;

    public override State RunCurrentState()
    {
        if (Vector3.Distance(transform.position, player.position) <= attackRange)
        {
            return attackState;
        }

        transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        return this;
    }
}
