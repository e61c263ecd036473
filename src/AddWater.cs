/*
 * Shows the water-loot button while a collider tagged botBorder is inside this trigger, and hides
 * it when that collider leaves.
 */
using UnityEngine;

public class AddWater : MonoBehaviour {
    public GameObject btnWaterLoot;

    void OnTriggerEnter(Collider col) {
        if(col.gameObject.CompareTag ("botBorder")) {
            btnWaterLoot.SetActive(true);
        }
    }
    void OnTriggerExit(Collider col) {
        if(col.gameObject.CompareTag("botBorder")) {
            btnWaterLoot.SetActive(false);
        }
    }
}
