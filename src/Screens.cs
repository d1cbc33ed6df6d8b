/// <summary>
/// The three screens that UIManager slides between.
/// </summary>
public enum Screens {
    Home,
    LevelSelect,
    GamePlay
}
