/*
 * Spawns copies of the enemy template at random spawn points on a repeating timer until
 * totalNumOfEnemies have appeared. With 3 enemies and a spawnTime of 20, they appear at 20, 40 and
 * 60 seconds, and the timer is cancelled at 80.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public int totalNumOfEnemies;
    public PlayerHealth playerHealth;
    public GameObject enemy;
    public float spawnTime = 20f;
    public Transform[] spawnPoints;

    private int totalNumOfEnemiesSpawned = 0;
	
    void Start ()
    {
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }
	
	void Spawn ()
	{
        if( totalNumOfEnemiesSpawned  == totalNumOfEnemies )
        {
            CancelInvoke("Spawn");
            return;
        }

        // The tick is skipped here but the timer keeps running, so spawning pauses while health is
        // zero or below.
        if(playerHealth.currentHealth <= 0f)
        {
            return;
        }

	   totalNumOfEnemiesSpawned ++;

       int spawnPointIndex = Random.Range (0, spawnPoints.Length);
       
       GameObject spawnedEnemy = Instantiate(
            enemy, 
            spawnPoints[spawnPointIndex].position, 
            spawnPoints[spawnPointIndex].rotation) as GameObject;
       spawnedEnemy.SetActive(true);
    }
}
