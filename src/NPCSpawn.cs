/*
 * Keeps spawning a random prefab from enemyPrefabs at a random spawn point under persons, waiting
 * a whole number of seconds between spawns; Start launches the coroutine once.
 */
using UnityEngine;
using System.Collections;

public class NPCSpawn : MonoBehaviour {
    int i;

    public Transform[] spawnPoints;
    public GameObject[] enemyPrefabs;
    public int yieldTimeMin;
    public int yieldTimeMax;


    public Transform persons;

    // Use this for initialization
    void Start()
    {

        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        for (i = 0; i < i + 1; i++)
        {
            // The int overload excludes the maximum: min 2 and max 5 give a wait of 2, 3 or 4
            // seconds.
            yield return new WaitForSeconds(Random.Range(yieldTimeMin, yieldTimeMax));
            GameObject randomEnemy = enemyPrefabs[Random.Range(0, enemyPrefabs.Length)];
            Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
            Instantiate(randomEnemy, spawnPoint.position, spawnPoint.rotation, persons);
        }

    }
}
