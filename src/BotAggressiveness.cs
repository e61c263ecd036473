/// <summary>
/// How a bot behaves. Scene makes the wolf and the fish Aggressive and the deer Weak.
/// </summary>
public enum BotAggressiveness {
    Aggressive,
    Calm,
    Weak,
    Flee
}
