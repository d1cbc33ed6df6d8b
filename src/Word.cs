using System.Collections.Generic;

/// <summary>
/// One word of a level: where it starts on the grid, which way it runs, and its tiles once placed.
/// </summary>
public class Word {
    public string WordText;
    public int StartPositionX = 0;
    /// <summary>
    /// The row, counted down from the top of the grid.
    /// </summary>
    public int StartPositionY = 0;
    public bool IsWordDirectionAcross = false;
    /// <summary>
    /// A floater word is placed beside the grid; finding it is not needed to win.
    /// </summary>
    public bool IsFloaterWord = false;
    public bool IsWordFound = false;
    public List<LetterTile> WordLetters = new List<LetterTile>();
}
