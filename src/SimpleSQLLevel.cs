/// <summary>
/// A row of Levels: the grid size and the wheel letters of one sub-level.
/// </summary>
public class SimpleSQLLevel {
    public int LevelPackIndex { get; set; }
    public int PackIndex { get; set; }
    public int SubLevelIndex { get; set; }
    public int DifficultyValue { get; set; }
    public int GridWidth { get; set; }
    public int GridHeight { get; set; }
    public string WordSelectLetters { get; set; }
}
