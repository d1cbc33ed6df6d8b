using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// The floater words are a bonus: the level is won once every other word is found.
    /// </summary>
    bool DidUserWinGame()
    {
        return CurrentLevel.WordsToFind.All(w => w.IsWordFound || w.IsFloaterWord);
    }

    int GetPlayerSetting(string key)
    {
        return LevelPack.GetPlayerSetting(key);
    }

    void SetSelectedPack(int levelPackIndex, int packIndex)
    {
        LevelPack.SetSelectedPack(levelPackIndex, packIndex);
    }

    /// <summary>
    /// The level pack is the one that SetSelectedPack saved last.
    /// </summary>
    void SetSelectedSubLevel(int packIndex, int subLevelIndex)
    {
        LevelPack.SetSelectedSubLevel(GetPlayerSetting("SelectedLevelPackIndex"), packIndex, subLevelIndex);
    }

    /// <summary>
    /// Restyles every level pack row. With StartGame set, a level was chosen (or the next pack
    /// begins), so play goes on into it, unless a game is already in play with its wheel ready.
    /// </summary>
    public void StyleLevelPacks()
    {
        foreach (LevelPack levelPack in LevelPanel.GetComponentsInChildren<LevelPack>())
        {
            levelPack.StylePacks();
        }

        if (StartGame && !IsPanReady)
        {
            ShowGamePlayPanel();
        }
    }

    /// <summary>
    /// Reads the level and its words from the database. A level that the database lacks has no
    /// words.
    /// </summary>
    LevelInfo LoadLevel(int levelPackIndex, int packIndex, int subLevelIndex)
    {
        LevelInfo level = new LevelInfo { LevelPackIndex = levelPackIndex, PackIndex = packIndex, SubLevelIndex = subLevelIndex };

        foreach (SimpleSQLLevel row in dbManager.Query<SimpleSQLLevel>("SELECT * FROM Levels WHERE LevelPackIndex = ? AND PackIndex = ? AND SubLevelIndex = ?", levelPackIndex, packIndex, subLevelIndex))
        {
            level.DifficultyValue = row.DifficultyValue;
            level.GridWidthDefault = level.GridWidth = row.GridWidth;
            level.GridHeightDefault = level.GridHeight = row.GridHeight;
            level.WordSelectLetters = row.WordSelectLetters;
        }

        // Floater words come last, so they are placed around the words already on the grid.
        foreach (SimpleSQLLevelWord row in dbManager.Query<SimpleSQLLevelWord>("SELECT * FROM LevelWords WHERE LevelPackIndex = ? AND PackIndex = ? AND SubLevelIndex = ? ORDER BY IsFloaterWord", levelPackIndex, packIndex, subLevelIndex))
        {
            level.WordsToFind.Add(new Word { WordText = row.Word, StartPositionX = row.StartPositionX, StartPositionY = row.StartPositionY, IsWordDirectionAcross = row.IsWordDirectionAcross, IsFloaterWord = row.IsFloaterWord });
        }

        CurrentLevel = level;
        return level;
    }

    /// <summary>
    /// The board takes the upper half of the view and the wheel (Pan.Load) the lower half.
    /// </summary>
    void SetupCamera()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        float boardWidth = CurrentLevel.GridWidth + borderSize * 2f;
        float boardHeight = CurrentLevel.GridHeight + borderSize * 2f;
        float orthographicSize = Mathf.Max(boardHeight, boardWidth / aspectRatio / 2f);

        Camera.main.orthographicSize = orthographicSize;
        Camera.main.transform.position = new Vector3((CurrentLevel.GridWidth - 1) / 2f, -(CurrentLevel.GridHeight - 1) / 2f - orthographicSize / 2f, -10f);
    }

    /// <summary>
    /// y is the screen row, zero or below; the grid keeps the tile at row |y|.
    /// </summary>
    void PlaceGamePiece(LetterTile tile, int x, int y)
    {
        tile.transform.position = new Vector3(x, y, 0f);
        m_allGamePieces[x, Math.Abs(y)] = tile;
    }

    /// <summary>
    /// Takes the tiles of the current board away: swirled out after a win, faded out otherwise.
    /// </summary>
    void ClearBoard(bool swirlOut = false)
    {
        if (m_allGamePieces == null)
        {
            return;
        }

        foreach (LetterTile tile in m_allGamePieces)
        {
            if (tile == null)
            {
                continue;
            }

            if (swirlOut)
            {
                tile.FadeAndSwirlOut();
            }
            else
            {
                tile.DestroyTile();
            }
        }

        m_allGamePieces = new LetterTile[0, 0];
    }

    string SavedStateKey(string state, int levelPackIndex, int packIndex, int subLevelIndex)
    {
        return state + "-LevelPack-" + levelPackIndex + "-Pack-" + packIndex + "-SubLevel-" + subLevelIndex;
    }

    /// <summary>
    /// The key of the level in play.
    /// </summary>
    string SavedStateKey(string state)
    {
        return SavedStateKey(state, CurrentLevel.LevelPackIndex, CurrentLevel.PackIndex, CurrentLevel.SubLevelIndex);
    }

    List<string> ReadSavedState(string key)
    {
        return PlayerPrefs.GetString(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>
    /// Keeps the board of the level in play: a tile as "x-y-revealed-hinted-hintable-floater-
    /// lastTile-butterfly", a word as "WORD-Y" or "WORD-N".
    /// </summary>
    void SaveBoardState()
    {
        List<string> tiles = new List<string>();
        foreach (LetterTile p in m_allGamePieces)
        {
            if (p == null)
            {
                continue;
            }

            tiles.Add(p.x + "-" + p.y + "-" + (p.LetterRevealed ? 1 : 0) + "-" + (p.LetterHinted ? 1 : 0) + "-" + (p.LetterIsHintable ? 1 : 0) + "-" + (p.LetterFloater ? 1 : 0) + "-" + (p.LetterIsLastTile ? 1 : 0) + "-" + (p.LetterIsButterflyTile ? 1 : 0));
        }

        List<string> words = CurrentLevel.WordsToFind.Select(w => w.WordText + "-" + (w.IsWordFound ? "Y" : "N")).ToList();

        PlayerPrefs.SetString(SavedStateKey("BoardState"), string.Join(",", tiles));
        PlayerPrefs.SetString(SavedStateKey("WordsState"), string.Join(",", words));
        PlayerPrefs.Save();
    }

    List<string> GetSavedBoardState(int levelPackIndex, int packIndex, int subLevelIndex)
    {
        return ReadSavedState(SavedStateKey("BoardState", levelPackIndex, packIndex, subLevelIndex));
    }

    List<string> GetSavedWordsState()
    {
        return ReadSavedState(SavedStateKey("WordsState"));
    }

    /// <summary>
    /// Forgets the board of the level just played, which is won.
    /// </summary>
    void ClearSavedBoardState()
    {
        PlayerPrefs.DeleteKey(SavedStateKey("BoardState"));
        PlayerPrefs.DeleteKey(SavedStateKey("WordsState"));
        PlayerPrefs.Save();
    }
}
