/// <summary>
/// PlayerData starts in Game. It switches to GameOver once ChangeHealth clamps health to 0.
/// </summary>
public enum GameState {
    Game,
    GameOver
}
