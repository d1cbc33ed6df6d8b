/// <summary>
/// A row of CandyCommonWords: a lower-case word that counts as an extra word.
/// </summary>
public class SimpleSQLWord {
    public string Word { get; set; }
}
