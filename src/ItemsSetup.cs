/*
 * Holds one table from each item type to its stats. The table is reached through a singleton that
 * finds the scene's ItemsSetup, or creates one if there is none.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stats of every item type, None included; clothing maps to a ClothesStats.
/// </summary>
public class ItemsSetup : MonoBehaviour {
    private static ItemsSetup _instance;
    public static ItemsSetup Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<ItemsSetup>();
                if(_instance == null) {
                    GameObject singleTon = new GameObject("ItemsSetup");
                    _instance = singleTon.AddComponent<ItemsSetup>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only Jacket carries bonuses. Passed to PlayerData.ChangeMaxStats, they would raise maxHealth
    /// from 100 to 110, maxWarm from 100 to 130 and warmCoaf from 1 to 1.5.
    /// </summary>
    public Dictionary<ItemType, ItemStats> itemsDictionary = new Dictionary<ItemType, ItemStats> {
        { ItemType.None, new ItemStats() },
        { ItemType.FriedMeat, new ItemStats() },
        { ItemType.SurvivalSuitPart, new ItemStats() },
        { ItemType.Jacket, new ClothesStats { AddHealth = 10, AddEnergy = 5, AddWarm = 30, WarmCoaf = 0.5f } }
    };
}
