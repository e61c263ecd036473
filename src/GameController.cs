using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's hub: the player, the crate spots and crates still to open, the inventory and the
/// player's stats.
/// </summary>
public class GameController : MonoBehaviour {
    private static GameController _instance;
    public static GameController Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<GameController>();
                if(_instance == null) {
                    GameObject singleTon = new GameObject("GameController");
                    _instance = singleTon.AddComponent<GameController>();
                }
            }
            return _instance;
        }
    }

    public Transform pltr;
    public GameObject[] boxs;
    public int Count = 5;
    public GameObject exit;
    public GameObject btnBox;
    public GameObject msgBoxEmpty;
    public bool isOpenExitDoor;
    public List<Slot> Slots = new List<Slot>();
    public PlayerData playerData = new PlayerData();
    public int scores;
    public int playerXP;

    public void PlayerXPAdd(int xp) {
        playerXP += xp;
    }

    /// <summary>
    /// One more of the item: the stack of that type grows, else a new slot holds it.
    /// </summary>
    public void LootTheItem(ItemType type) {
        Slot slot = Slots.Find(s => s.Type == type);
        if(slot != null) {
            slot.Count++;
        }
        else {
            Slots.Add(new Slot { Type = type, Count = 1 });
        }
    }

    /// <summary>
    /// Writes the inventory, and the position of each crate still standing as the PSnX/PSnY/PSnZ
    /// ints that the crate generators read back, n being the fifth character of the crate's name.
    /// </summary>
    public void SaveAllItems() {
        foreach(Slot slot in Slots) {
            PlayerPrefs.SetInt("Item" + slot.Type, slot.Count);
        }
        foreach(GameObject box in GameObject.FindGameObjectsWithTag("Boxs")) {
            string key = "PS" + box.name[4];
            PlayerPrefs.SetInt(key + "X", (int)box.transform.position.x);
            PlayerPrefs.SetInt(key + "Y", (int)box.transform.position.y);
            PlayerPrefs.SetInt(key + "Z", (int)box.transform.position.z);
        }
    }

    /// <summary>
    /// Removes the PS1 to PS5 positions and the ST1D to ST5D flags, as AddSurvivalSuitPart.DeleteKey.
    /// </summary>
    public void DeleteKey() {
        for(int n = 1; n <= 5; n++) {
            PlayerPrefs.DeleteKey("PS" + n + "X");
            PlayerPrefs.DeleteKey("PS" + n + "Y");
            PlayerPrefs.DeleteKey("PS" + n + "Z");
            PlayerPrefs.DeleteKey("ST" + n + "D");
        }
    }
}
