/*
 * Checks the crossword board through Play's Board rows, where '#' is a hidden tile, a capital is a
 * found letter, a lowercase letter is one revealed by a hint, and '$' marks the butterfly tile.
 * Words are entered with the "spell" script command, and each test checks the board, the coin
 * balance and the reported animations together. Play.First starts a fresh game with 300 coins, and
 * Play.At starts one with 1000 unless coins are given.
 */
using System.Linq;
using Xunit;

/// <summary>The crossword board: words, extra words, hints, butterfly coins and the win.</summary>
public class BoardTests
{
    [Fact]
    public void ALevelStartsWithItsCrosswordHidden()
    {
        Play game = Play.First();
        Assert.Equal("Game", game.Line("screen"));
        Assert.Equal(new[] { "+", "###", "#" }, game.Board);
    }

    [Fact]
    public void SpellingALevelWordRevealsItAndTheLastWordPulses()
    {
        Play game = Play.First();
        game.Do("spell TEA");
        // After TEA one word remains, and the view reports two of its tiles pulsing.
        Assert.Equal(new[] { "T", "E+#", "A" }, game.Board);
        Assert.Equal("2 tiles", game.Line("pulsing"));
    }

    [Fact]
    public void SpellingAFoundWordAgainShakesItAndChangesNothing()
    {
        Play game = Play.First();
        game.Do("spell TEA");
        game.Do("spell TEA");
        Assert.Equal(new[] { "T", "E+#", "A" }, game.Board);
        // A repeated word pays nothing, so the balance stays at the starting 300, and the "moved"
        // line names the word's tiles for the shake.
        Assert.Equal(300, game.Coins);
        Assert.Equal("tiles", game.Line("moved"));
    }

    [Fact]
    public void AnExtraWordPaysOnceAndAnUnknownWordNothing()
    {
        Play game = Play.First();
        game.Do("spell ATE");
        // An extra word pays 5: 300 + 5 = 305, and the count of extra words goes up.
        Assert.Equal(305, game.Coins);
        Assert.Equal("1", game.Line("extra words"));
        game.Do("spell ATE");
        Assert.Equal(305, game.Coins);
        // A repeated extra word pays nothing and moves the star instead.
        Assert.Equal("star", game.Line("moved"));
        game.Do("spell ETA");
        Assert.Equal(310, game.Coins);
        Assert.Equal("2", game.Line("extra words"));
        // AET is neither a level word nor an extra word, so neither the balance nor the count
        // changes.
        game.Do("spell AET");
        Assert.Equal(310, game.Coins);
        Assert.Equal("2", game.Line("extra words"));
        // Extra words reveal nothing on the board.
        Assert.Equal(new[] { "+", "###", "#" }, game.Board);
    }

    [Fact]
    public void AHintCostsAHundredCoinsAndWithoutThemOpensTheStore()
    {
        Play game = Play.At(1, 1, 3, coins: 150);
        game.Enter();
        // The wait is computed from the UI clock, so the hint is pressed at 61 seconds however
        // long entering took.
        game.Do("wait " + (int)(61 - game.Host.UI.time), "HintButtonMouseDown", "HintButtonMouseUp");
        // 150 - 100 = 50, and exactly one lowercase letter marks the hinted tile.
        Assert.Equal(50, game.Coins);
        Assert.Single(string.Concat(game.Board), char.IsLower);
        game.Do("HintButtonMouseDown", "HintButtonMouseUp");
        // With only 50 coins a second hint changes nothing and opens the store instead.
        Assert.Equal(50, game.Coins);
        Assert.Single(string.Concat(game.Board), char.IsLower);
        Assert.Equal("store", game.Line("panel"));
    }

    [Fact]
    public void AHintThatRevealsTheLastLetterFindsTheWord()
    {
        Play game = Play.First();
        game.Do("spell TEA", "HintButtonMouseDown", "HintButtonMouseUp", "HintButtonMouseDown", "HintButtonMouseUp");
        // Two hints at 100 each take 300 down to 100, and the second reveals the last hidden
        // letter, which finds the word and wins the level.
        Assert.Equal(100, game.Coins);
        Assert.Equal("1/5 Levels Complete", game.Line("level complete"));
    }

    [Fact]
    public void TheButterflyTilePaysFiveCoinsFromLevelPackThreeOn()
    {
        Play game = Play.At(3, 1, 1);
        game.Enter();
        Assert.Contains("$", string.Concat(game.Board));
        game.Do("spell " + game.Host.UI.CurrentLevel.WordsToFind[0].WordText);
        // The butterfly pays 5 on top of the 1000 start when the word under it is found.
        Assert.Equal(1005, game.Coins);

        Play earlier = Play.At(2, 1, 1);
        earlier.Enter();
        Assert.DoesNotContain("$", string.Concat(earlier.Board));
    }

    [Fact]
    public void FindingEveryWordWinsAndCollectStartsTheNextLevel()
    {
        Play game = Play.First();
        game.Solve();
        Assert.Equal("1/5 Levels Complete", game.Line("level complete"));
        string quote = game.Line("quote");
        // The quote must match one of this level pack's rows in the Quotes table, shown as the
        // quoted content, a dash and the author.
        Assert.Contains(game.Host.UI.dbManager.Query<SimpleSQLQuote>("SELECT * FROM Quotes WHERE LevelPackIndex = ?", 1),
            q => quote == "\"" + q.Content + "\" - " + q.Author);
        Assert.Equal("Collect       5", game.Line("button"));
        // Collect pays the 5 on the button: 300 + 5 = 305, and then opens level 2.
        game.Collect();
        Assert.Equal(305, game.Coins);
        Assert.Equal("Awe I - 2", game.Line("title"));
        Assert.Null(game.Line("level complete"));
    }

    [Fact]
    public void TheFloaterWordsAreNotNeededToWin()
    {
        Play game = Play.At(1, 1, 2);
        game.Enter();
        // The level has at least one floater word, yet Solve still wins it, so floater words do
        // not gate the win.
        Assert.Contains(game.Host.UI.CurrentLevel.WordsToFind, w => w.IsFloaterWord);
        game.Solve();
        Assert.Equal("2/5 Levels Complete", game.Line("level complete"));
    }

    [Fact]
    public void ALevelThatTheDatabaseLacksShowsNoBoard()
    {
        Play game = Play.At(2, 2, 1);
        game.Enter();
        Assert.Equal("Purity II - 1", game.Line("title"));
        // The title still shows, but with no level in the database there is no board and no letter
        // wheel.
        Assert.Empty(game.Board);
        Assert.Null(game.Line("wheel"));
    }
}
