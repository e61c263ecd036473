/// <summary>
/// The names of these values form PlayerPrefs keys such as ItemJacket and ItemSurvivalSuitPart.
/// </summary>
public enum ItemType {
    None,
    FriedMeat,
    SurvivalSuitPart,
    Jacket
}
