using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game in its own data folder, driven by the host's commands.</summary>
public class Play
{
    public readonly GameHost Host;
    public readonly string Folder;
    public string View;
    public string Log;

    Play(string folder)
    {
        Folder = folder;
        Host = new GameHost(folder);
        View = Host.View();
        Log = Host.Log.ToString();
    }

    /// <summary>A first start, in a new folder.</summary>
    public static Play First() => new Play(Path.Combine(Path.GetTempPath(), "wordgame-" + Guid.NewGuid().ToString("N")));

    /// <summary>
    /// A later start with the given level selected: the packs before it won, its pack open up to
    /// it, and the coins given.
    /// </summary>
    public static Play At(int levelPack, int pack, int subLevel, int coins = 1000)
    {
        string folder = Path.Combine(Path.GetTempPath(), "wordgame-" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = folder;
        Engine.Reset();
        PlayerPrefs.SetInt("FirstPlay", 1);
        for (int p = 1; p <= pack; p++)
        {
            PlayerPrefs.SetInt("LevelPack-" + levelPack + "-Pack-" + p, 1);
            if (p < pack) PlayerPrefs.SetInt("LevelPack-" + levelPack + "-Pack-" + p + "-Completed", 1);
            for (int s = 1; s <= (p < pack ? 5 : subLevel); s++)
            {
                PlayerPrefs.SetInt("LevelPack-" + levelPack + "-Pack-" + p + "-SubLevel-" + s, 1);
                if (p < pack || s < subLevel) PlayerPrefs.SetInt("LevelPack-" + levelPack + "-Pack-" + p + "-SubLevel-" + s + "-Completed", 1);
            }
        }
        LevelPack.SetSelectedPack(levelPack, pack);
        LevelPack.SetSelectedSubLevel(levelPack, pack, subLevel);
        PlayerPrefs.SetInt("ThemeLevelPackIndex", levelPack);
        PlayerPrefs.SetInt("ThemePackIndex", pack);
        SIS.DBManager.SetFunds("coins", coins);
        PlayerPrefs.Save();
        return new Play(folder);
    }

    /// <summary>Quits and starts again over the same data folder.</summary>
    public Play Again()
    {
        Do("quit");
        return new Play(Folder);
    }

    public string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            View = Host.Run(command);
            Log += Host.Log.ToString();
            Assert.DoesNotContain("Error:", Host.Log.ToString());
        }
        return View;
    }

    /// <summary>Opens the selected level, as the level button does.</summary>
    public string Enter() => Do("SelectLevelPlaceholder");

    /// <summary>Spells every word of the level that is still hidden, floater words aside.</summary>
    public string Solve() =>
        Do(Host.UI.CurrentLevel.WordsToFind.Where(w => !w.IsWordFound && !w.IsFloaterWord).Select(w => "spell " + w.WordText).ToArray());

    public string Collect() => Do("CollectButtonMouseDown", "CollectButtonMouseUp");

    /// <summary>The value of a line of the view, or null when the view has no such line.</summary>
    public string Line(string name) =>
        View.Split('\n').Where(l => l.StartsWith(name + ":")).Select(l => l.Substring(name.Length + 1).Trim()).FirstOrDefault();

    public string[] Board => View.Split('\n').SkipWhile(l => l != "board:").Skip(1).TakeWhile(l => l.StartsWith("  ")).Select(l => l.Trim()).ToArray();

    public int Coins => int.Parse(Line("coins").Replace(",", ""));
}
