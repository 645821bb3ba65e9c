/*
 * Spawns a random plane prefab each second of scaled time, so spawning stops while the game is
 * paused. Planes appear at x 10 or -10 with a random height from -1 to 3.8. The side, -1 or 1 from
 * an integer Random.Range(0, 2), is kept for the new plane to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneSpawner : MonoBehaviour
{
    [SerializeField] private GameObject[] planes;

    int side;

    void Start(){
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn(){
        yield return new WaitForSeconds(1);

        side = Random.Range(0, 2) * 2 - 1;

        Vector3 spawnPos = new Vector3(side * 10, Random.Range(-1f, 3.8f), 0);
        Instantiate(planes[Random.Range(0, planes.Length)], spawnPos, Quaternion.identity);
        
        StartCoroutine(Spawn());
    }

    public int GetSide()
    {
        return side;
    }
}
