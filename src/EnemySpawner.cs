using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;

    // A new enemy takes the place of each one that dies.
    public void OnEnemyDied()
    {
        Instantiate(enemyPrefab, transform.position, transform.rotation);
    }
}
