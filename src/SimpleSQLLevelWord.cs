/// <summary>
/// A row of LevelWords: one word of a sub-level and where it is placed on the grid.
/// </summary>
public class SimpleSQLLevelWord {
    public int LevelPackIndex { get; set; }
    public int PackIndex { get; set; }
    public int SubLevelIndex { get; set; }
    public string Word { get; set; }
    public int StartPositionX { get; set; }
    public int StartPositionY { get; set; }
    public bool IsWordDirectionAcross { get; set; }
    public bool IsFloaterWord { get; set; }
}
