/// <summary>
/// What the game knows of an item type; clothing has ClothesStats.
/// </summary>
public class ItemStats {
}
