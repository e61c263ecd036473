using UnityEngine;

/// <summary>
/// The player's state and stats. Health stays within 0 and its maximum; at 0 the game is over.
/// </summary>
[System.Serializable]
public class PlayerData {
    public GameState gameState = GameState.Game;
    public float health = 100;
    public float maxHealth = 100;
    public float maxEnergy = 100;
    public float maxWarm = 100;
    public float warmCoaf = 1;

    public void ChangeHealth(float amount) {
        health = Mathf.Clamp(health + amount, 0, maxHealth);
        if(health == 0) {
            gameState = GameState.GameOver;
        }
    }

    /// <summary>
    /// Adds to the maxima; clothing passes its bonuses when worn and their negation when taken off.
    /// </summary>
    public void ChangeMaxStats(float health, float energy, float warm, float warmCoaf) {
        maxHealth += health;
        maxEnergy += energy;
        maxWarm += warm;
        this.warmCoaf += warmCoaf;
    }
}
