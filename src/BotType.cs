/// <summary>
/// A bot on the ground, or a fish. Scene gives its Fish bot a WaterHeight of -1.
/// </summary>
public enum BotType {
    Ground,
    Fish
}
