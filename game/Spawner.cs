/*
 * From Start, spawns a random entry of enemies at this object's position and rotation after
 * spawnDelay seconds and then every spawnTime seconds.
 */
using UnityEngine;
using System;

public class Spawner : MonoBehaviour
{
    public GameObject[] enemies;
    public float spawnTime = 5f;  
    public float spawnDelay = 3f;

    // Use this for initialization
    void Start()
    {

        InvokeRepeating("Spawn", spawnDelay, spawnTime);
    }

    void Spawn()
    {
        int ranObNumb = UnityEngine.Random.Range(0, enemies.Length);
        Instantiate(enemies[ranObNumb], transform.position, transform.rotation);

    }

}
