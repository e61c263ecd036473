/*
 * An equipped clothing slot. A click brings back the slot's empty sprite, drops the slot from the
 * controller's list, returns the item to the inventory and removes the clothing's bonuses from the
 * player's maximum stats.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryItemSprite : MonoBehaviour {

    public Sprite TempSprite;
    public Image SlotImage;
    public ItemType Type;
    public Slot slot;

    void Start() {
    }
    void Awake() {
        SlotImage = GetComponent<Image>();
        TempSprite = SlotImage.sprite;
    }
    public void Onclick() {

        // The lookup runs before the None check, so itemsDictionary needs an entry for None as
        // well.
        ItemStats Item = ItemsSetup.Instance.itemsDictionary[Type];
        ClothesStats ClothItem = Item as ClothesStats;
        if (Type != ItemType.None) {

            SlotImage.sprite = TempSprite;

            GameController.Instance.Slots.Remove(slot);

            GameController.Instance.LootTheItem(Type);

            GameController.Instance.playerData.ChangeMaxStats(
       -ClothItem.AddHealth, -ClothItem.AddEnergy, -ClothItem.AddWarm, -ClothItem.WarmCoaf);

            // The slot is empty now, so a second click gives nothing back.
            Type = ItemType.None;
        }
    }
}
