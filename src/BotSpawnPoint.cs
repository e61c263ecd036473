using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every spawnDelay seconds spawns its bot prefab here while Bots holds fewer than maxBots.
/// </summary>
public class BotSpawnPoint : MonoBehaviour {
    public static List<GameObject> Bots = new List<GameObject>();

    public GameObject botPrefab;
    public int maxBots = 3;
    public float spawnDelay = 5f;

    void Start() {
        InvokeRepeating("Spawn", 0f, spawnDelay);
    }

    void Spawn() {
        if(Bots.Count < maxBots) {
            Bots.Add((GameObject)Instantiate(botPrefab, transform.position, transform.rotation));
        }
    }
}
