/*
 * Checks level select and progression, where Play.At(levelPack, pack, subLevel) counts every
 * earlier level as won and the given one as current. Each level select line reads the pack name,
 * the count won out of 25 and one state per pack, with "open*" marking the pack that holds the
 * next level. Solve and then Collect drive the progression, and Back walks the screens in reverse.
 */
using Xunit;

/// <summary>Level select, progression from level to pack to level pack, Back, and replays.</summary>
public class LevelSelectTests
{
    [Fact]
    public void PlayOpensLevelSelectWithEachPackState()
    {
        Play game = Play.At(1, 2, 3);
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp");
        Assert.Equal("Level select", game.Line("screen"));
        Assert.Equal("Select a Level", game.Line("title"));
        Assert.Equal("Awe 7/25 Levels Complete: complete open* locked locked locked", game.Line("1"));
        // A level pack not yet reached shows every pack locked.
        Assert.Equal("Purity 0/25 Levels Complete: locked locked locked locked locked", game.Line("2"));
    }

    [Fact]
    public void AnOpenPackShowsItsSubLevelsAndALockedPackDoesNotAnswer()
    {
        Play game = Play.At(1, 2, 3);
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp", "pack 1 2");
        // Sub-levels 1 and 2 are won, and 3 is the one to play.
        Assert.Equal("complete complete open* locked locked", game.Line("sub-levels II"));
        game.Do("HideSubLevelPanelFromModal");
        Assert.Null(game.Line("sub-levels II"));
        game.Do("pack 1 3");
        // Pack 3 is locked, so tapping it opens no sub-level panel.
        Assert.DoesNotContain("sub-levels", game.View);
    }

    [Fact]
    public void AnOpenSubLevelStartsInItsLevelPacksTheme()
    {
        Play game = Play.At(2, 1, 3);
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp", "pack 2 1", "level 2");
        Assert.Equal("Game", game.Line("screen"));
        Assert.Equal("Purity I - 2", game.Line("title"));
        // The background line names the theme image for level pack 2.
        Assert.Equal("UIBackgroundImages30", game.Line("background"));
    }

    [Fact]
    public void WinningSubLevelFiveCompletesThePackAndGoesIntoTheNext()
    {
        Play game = Play.At(1, 1, 5);
        game.Enter();
        game.Solve();
        game.Collect();
        // Winning sub-level 5 moves straight into level 1 of the next pack.
        Assert.Equal("Awe II - 1", game.Line("title"));
        game.Do("BackButtonClick");
        Assert.Equal("Awe 5/25 Levels Complete: complete open* locked locked locked", game.Line("1"));
    }

    [Fact]
    public void WinningPackFiveCompletesTheLevelPackAndOpensTheNext()
    {
        Play game = Play.At(1, 5, 5);
        game.Enter();
        game.Solve();
        game.Collect();
        Assert.Equal("Purity I - 1", game.Line("title"));
        game.Do("BackButtonClick");
        // All 25 levels are won, so the next level pack opens at its first pack.
        Assert.Equal("Awe 25/25 Levels Complete: complete complete complete complete complete", game.Line("1"));
        Assert.Equal("Purity 0/25 Levels Complete: open* locked locked locked locked", game.Line("2"));
    }

    [Fact]
    public void BackGoesFromTheGameToLevelSelectToHome()
    {
        Play game = Play.At(1, 1, 2);
        game.Enter();
        game.Do("BackButtonMouseDown", "BackButtonMouseUp", "BackButtonClick");
        Assert.Equal("Level select", game.Line("screen"));
        // A second Back leaves level select for Home.
        game.Do("BackButtonMouseDown", "BackButtonMouseUp", "BackButtonClick");
        Assert.Equal("Home", game.Line("screen"));
    }

    [Fact]
    public void ALevelWonBeforePaysNothing()
    {
        Play game = Play.At(1, 1, 3);
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp", "pack 1 1", "level 1");
        game.Solve();
        // A replayed win offers Continue with no amount, and the balance stays at 1000.
        Assert.Equal("Continue", game.Line("button"));
        game.Collect();
        Assert.Equal(1000, game.Coins);
        // Collect still moves on to the next level.
        Assert.Equal("Awe I - 2", game.Line("title"));
    }

    [Fact]
    public void TheWinAfterAPackCompletingWinPaysFiveAgain()
    {
        Play game = Play.At(1, 1, 5);
        game.Enter();
        game.Solve();
        game.Collect();
        // Completing the pack pays 25: 1000 + 25 = 1025.
        Assert.Equal(1025, game.Coins);
        game.Solve();
        // The next win, level 1 of pack II, pays the usual 5: 1025 + 5 = 1030.
        Assert.Equal("Collect       5", game.Line("button"));
        game.Collect();
        Assert.Equal(1030, game.Coins);
    }
}
