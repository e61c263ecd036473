/// <summary>
/// The states a bot can be in, from Idle through Walk, Run and Attack to Death.
/// </summary>
public enum BotState {
    Idle,
    Walk,
    Run,
    Attack,
    Death
}
