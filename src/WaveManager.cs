/*
 * Runs an endless series of enemy waves from one coroutine started in Start. Each wave updates the
 * wave count shared through GameManager and spawns a growing number of randomly chosen archers,
 * mages and knights at random spawn points. It then adjusts the enemies now in the scene, doubling
 * health every fifth wave and raising the score each one gives. The next wave starts only when no
 * object tagged Archer, Mage or Knight remains, so spawned enemies must carry one of these tags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    public GameObject archerPrefab;
    public GameObject magePrefab;
    public GameObject knightPrefab;
    public Transform[] spawnPoints;

    private int waveNumber = 0;

    void Start()
    {
        StartCoroutine(StartWaves());
    }

    IEnumerator StartWaves()
    {
        yield return new WaitForSeconds(3f);

        while (true)
        {
            waveNumber++;
            GameManager.Instance.waveCount = waveNumber;

            // Wave 1 spawns 9 enemies and each later wave adds three, so wave 4 spawns 9 + 3 * 3 =
            // 18.
            int enemyCount = 9 + (waveNumber - 1) * 3;

            for (int i = 0; i < enemyCount; i++)
            {
                SpawnRandomEnemy();
                // Spawns are spaced 0.1 s apart, so a wave of 9 takes about 0.9 s to appear.
                yield return new WaitForSeconds(0.1f);
            }

            // Increase HP by 2x every 5 waves
            if (waveNumber % 5 == 0)
            {
                // This runs after the whole wave has spawned, so on waves 5, 10 and 15 this wave's
                // enemies also get the new health.
                MultiplyEnemyHP(2);
            }

            // The previous wave was cleared before this one began, so this mostly reaches the
            // enemies just spawned.
            IncreaseScore();

            // Wait until all enemies are defeated
            yield return new WaitUntil(() =>
                GameObject.FindGameObjectsWithTag("Archer").Length == 0 &&
                GameObject.FindGameObjectsWithTag("Mage").Length == 0 &&
                GameObject.FindGameObjectsWithTag("Knight").Length == 0);

            yield return new WaitForSeconds(0.5f);
        }
    }

    void SpawnRandomEnemy()
    {
        GameObject enemyPrefab = GetRandomEnemyPrefab();
        // spawnPoints must not be empty, or this index is out of range.
        Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
        Instantiate(enemyPrefab, spawnPoint.position, Quaternion.identity);
    }

    GameObject GetRandomEnemyPrefab()
    {
        // The integer overload excludes the upper bound, so this yields 0, 1 or 2.
        int rand = Random.Range(0, 3);
        switch (rand)
        {
            case 0: return archerPrefab;
            case 1: return magePrefab;
            case 2: return knightPrefab;
            default: return knightPrefab;
        }
    }

    void MultiplyEnemyHP(int multiplier)
    {
        // Find all enemies across all tags
        GameObject[] archers = GameObject.FindGameObjectsWithTag("Archer");
        GameObject[] mages = GameObject.FindGameObjectsWithTag("Mage");
        GameObject[] knights = GameObject.FindGameObjectsWithTag("Knight");

        // Combine all into one list
        List<GameObject> allEnemies = new List<GameObject>();
        allEnemies.AddRange(archers);
        allEnemies.AddRange(mages);
        allEnemies.AddRange(knights);

        // Increase the base health for future enemies
        GameManager.Instance.enemyHealth *= multiplier;

        // Update HP of current enemies
        foreach (GameObject enemyObj in allEnemies)
        {
            Enemy enemyScript = enemyObj.GetComponent<Enemy>();
            if (enemyScript != null)
            {
                // Directly assign the updated health to the enemy
                enemyScript.currentHealth = GameManager.Instance.enemyHealth;
            }
        }
    }

    void IncreaseScore()
    {
        // Find all enemies across all tags
        GameObject[] archers = GameObject.FindGameObjectsWithTag("Archer");
        GameObject[] mages = GameObject.FindGameObjectsWithTag("Mage");
        GameObject[] knights = GameObject.FindGameObjectsWithTag("Knight");

        // Combine all into one list
        List<GameObject> allEnemies = new List<GameObject>();
        allEnemies.AddRange(archers);
        allEnemies.AddRange(mages);
        allEnemies.AddRange(knights);

        // Increase score for each enemy
        foreach (GameObject enemyObj in allEnemies)
        {
            Enemy enemyScript = enemyObj.GetComponent<Enemy>();
            if (enemyScript != null)
            {
                enemyScript.scoreGiven += 1; // Increase the score gain by 1
            }
        }
    }
}
