/// <summary>
/// One inventory slot: an item type and how many.
/// </summary>
[System.Serializable]
public class Slot {
    public ItemType Type;
    public int Count;
}
