/*
 * Writes the built objects listed in builds to PlayerPrefs under numbered keys. The single
 * BuildSaver is reached through Instance. BuildCount holds how many were written, Build{i} holds
 * each name, and Build{i}X, Build{i}Y and Build{i}Z hold the position as floats.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Saves the name and position of each object the player has built.
/// </summary>
public class BuildSaver : MonoBehaviour {
    private static BuildSaver _instance;
    /// <summary>
    /// On first use this finds the scene's BuildSaver, or makes a new GameObject to carry one, and
    /// caches it in _instance.
    /// </summary>
    public static BuildSaver Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<BuildSaver>();
                if(_instance == null) {
                    GameObject singleTon = new GameObject("BuildSaver");
                    _instance = singleTon.AddComponent<BuildSaver>();
                }
            }
            return _instance;
        }
    }

    public List<GameObject> builds = new List<GameObject>();

    /// <summary>
    /// Example: Scene lists one Campfire at (3, 0, 3). That writes BuildCount 1, Build0 "Campfire",
    /// Build0X 3, Build0Y 0 and Build0Z 3.
    /// </summary>
    public void SaveAllBuilds() {
        PlayerPrefs.SetInt("BuildCount", builds.Count);
        for(int i = 0; i < builds.Count; i++) {
            PlayerPrefs.SetString("Build" + i, builds[i].name);
            PlayerPrefs.SetFloat("Build" + i + "X", builds[i].transform.position.x);
            PlayerPrefs.SetFloat("Build" + i + "Y", builds[i].transform.position.y);
            PlayerPrefs.SetFloat("Build" + i + "Z", builds[i].transform.position.z);
        }
    }
}
