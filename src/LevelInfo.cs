/*
 * Plain data for one level: its pack and sub-level indices, difficulty, default and current grid
 * sizes, words to find, and selectable letters.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// LevelInfo
/// </summary>
public class LevelInfo {
    public int LevelPackIndex = 0;
    public int PackIndex = 0;
    public int SubLevelIndex = 0;

    public int DifficultyValue = 0;

    public int GridWidthDefault = 0;
    public int GridHeightDefault = 0;
    public int GridWidth = 0;
    public int GridHeight = 0;

    public List<Word> WordsToFind = new List<Word>();
    public string WordSelectLetters;
}
