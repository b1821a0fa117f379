/// <summary>
/// The enemies' Character; GameState lists them in AllEnemies.
/// </summary>
public class Enemy : Character {
}
