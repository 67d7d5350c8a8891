/*
 * Repeats the EnemySpawn1 logic for a second spawner: StartSpawn's coroutine idles while paused,
 * then keeps instantiating random enemies at random points until GameManager is out of game or
 * paused, after which a new StartSpawn call is needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawn2 : MonoBehaviour
{
    public static EnemySpawn2 instance;
    public GameObject[] enemies;
    public float minDelay = 0.1f;
    public float maxDelay = 1f;
    public Transform[] spawnPoints;

    void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<EnemySpawn2>();
        }
    }

    public void StartSpawn()
    {
        StartCoroutine(Spawn());
    }

    public IEnumerator Spawn()
    {
        while (GameManager.instance.Paused)
        {
            yield return null;
        }
        while (GameManager.instance.inGame && (GameManager.instance.Paused == false))
        {
            Transform randomSpawn = spawnPoints[Random.Range(0, spawnPoints.Length)];
            GameObject randomEnemy = enemies[Random.Range(0, enemies.Length)];
            Instantiate(randomEnemy, randomSpawn.position, randomSpawn.rotation);
            // The float overload includes both ends, so with the defaults each gap is between 0.1
            // and 1 second.
            float randomDelay = Random.Range(minDelay, maxDelay);
            yield return new WaitForSeconds(randomDelay);
        }
    }
}
