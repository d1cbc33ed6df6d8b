/// <summary>
/// A row of Quotes: a quote shown when a level of its level pack is completed.
/// </summary>
public class SimpleSQLQuote {
    public int LevelPackIndex { get; set; }
    public string Content { get; set; }
    public string Author { get; set; }
}
