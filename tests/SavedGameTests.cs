/*
 * Checks that a level's board survives a quit and restart over the same data folder, whether
 * through Play.Again or the home screen's play button, and that a won level opens again with a
 * fresh board.
 */
using Xunit;

/// <summary>The board of a level in play is kept across starts until the level is won.</summary>
public class SavedGameTests
{
    [Fact]
    public void ALevelLeftInTheMiddleOpensAgainAsItWas()
    {
        Play game = Play.First();
        game.Do("spell TEA", "HintButtonMouseDown", "HintButtonMouseUp");
        Assert.Equal(new[] { "T", "Ea+", "A" }, game.Board);
        game = game.Again();
        Assert.Equal("Game", game.Line("screen"));
        Assert.Equal("Awe I - 1", game.Line("title"));
        Assert.Equal(new[] { "T", "Ea+", "A" }, game.Board);
        // A first start holds 300 coins, as the store tests show, so 200 here means the hint's
        // cost of 100 was kept across the restart too.
        Assert.Equal(200, game.Coins);
    }

    [Fact]
    public void PlayOnHomeGoesBackIntoTheSavedLevel()
    {
        Play game = Play.First();
        game.Do("spell TEA", "BackButtonClick", "BackButtonClick");
        Assert.Equal("Home", game.Line("screen"));
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp");
        Assert.Equal("Awe I - 1", game.Line("title"));
        Assert.Equal(new[] { "T", "E+#", "A" }, game.Board);
    }

    [Fact]
    public void ALevelThatWasWonStartsAfresh()
    {
        Play game = Play.First();
        game.Solve();
        game.Collect();
        game.Do("BackButtonClick", "pack 1 1", "level 1");
        Assert.Equal("Awe I - 1", game.Line("title"));
        Assert.Equal(new[] { "+", "###", "#" }, game.Board);
    }
}
