/// <summary>
/// The bonuses that a piece of clothing adds to the player's maximum stats while worn.
/// </summary>
public class ClothesStats : ItemStats {
    public float AddHealth;
    public float AddEnergy;
    public float AddWarm;
    public float WarmCoaf;
}
