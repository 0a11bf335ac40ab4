/*
 * Spawns a random pickup prefab at a random free spawn point on a timer, with at most maxPickUps
 * alive. Spawning takes a position out of availablePos, and PickUpScript adds it back when a
 * pickup is collected.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickUpSpawnManager : MonoBehaviour
{
    public int activePickUps;
    public int maxPickUps = 3;
    public float timeGap = 10f;
    public GameObject[] spawnPoints = new GameObject[6];
    public Vector2[] spawnPositions = new Vector2[6];
    public GameObject[] pickUps = new GameObject[5];
    public float spawnTime;
    public float currentTime;
    public List<Vector2> availablePos;

    public void SpawnPickUp(Vector2 spawnPos)
    {
        Instantiate(PickUpType(), spawnPos, transform.rotation);
        activePickUps += 1;
        // Remove takes out the first equal position, so the same spot is not used twice while
        // occupied.
        availablePos.Remove(spawnPos);
    }

    Vector2 SpawnPos()
    {
        // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count -
        // 1.
        return availablePos[Random.Range(0, availablePos.Count)];
    }

    GameObject PickUpType()
    {
        return pickUps[Random.Range(0, pickUps.Length)];
    }

    // Start is called before the first frame update
    void Start()
    {
        // spawnPoints needs at least as many entries as spawnPositions. Only x and y are copied.
        for (int i = 0; i < spawnPositions.Length; i++)
        {
            spawnPositions[i].x = spawnPoints[i].transform.position.x;
            spawnPositions[i].y = spawnPoints[i].transform.position.y;
        }

        for (int i = 0; i < spawnPositions.Length; i++)
        {
            availablePos.Add(spawnPositions[i]);
        }

        // The first spawn happens 2 s after the level loads, then at 12, 22 and so on, unless
        // collections push the time back.
        spawnTime = 2f; 
    }

    // Update is called once per frame
    void Update()
    {
        
        currentTime = Time.timeSinceLevelLoad;
        // At most one pickup spawns per frame, even if several time gaps have passed.
        if (currentTime > spawnTime && activePickUps < maxPickUps)
        {
            SpawnPickUp(SpawnPos());
            spawnTime += timeGap;
        }
    }
}
