/*
 * Checks startup, persisted settings and the scene's button handlers, using Play to send named
 * handler calls and to read back the screen, panel and log lines. Again rebuilds a game from its
 * saved state, which is how the tests prove that progress and toggles persist.
 */
using Xunit;

/// <summary>The start, the settings, and the scene's buttons.</summary>
public class HostTests
{
    [Fact]
    public void AFirstStartOpensTheFirstLevelAndALaterStartHome()
    {
        Play game = Play.First();
        // A fresh start begins with 300 coins on the first level and shows the guide arrows.
        Assert.Equal(300, game.Coins);
        Assert.Equal("Awe I - 1", game.Line("title"));
        Assert.Contains("guide arrows", game.View);
        string background = game.Line("background");
        game.Solve();
        // Once a level has been won, a restart lands on Home instead of in a level, and it keeps
        // the background chosen before.
        game = game.Again();
        Assert.Equal("Home", game.Line("screen"));
        Assert.Equal(background, game.Line("background"));
        // From Home this enters the next unwon level, level 2 here.
        game.Do("SelectLevelPlaceholder");
        Assert.Equal("Awe I - 2", game.Line("title"));
    }

    [Fact]
    public void SettingsAreToggledAndKept()
    {
        Play game = Play.At(1, 1, 2);
        game.Do("MenuButtonMouseDown", "MenuButtonMouseUp");
        Assert.Equal("menu", game.Line("panel"));
        game.Do("SettingsPrefsButtonClick");
        // The preferences line lists each setting's state, and every setting starts on.
        Assert.Equal("preferences - sound effects on, ambience on, haptics on, ads on", game.Line("panel"));
        game.Do("ToggleSoundEffectsVolume", "ToggleAmbienceVolume", "ToggleHaptics");
        Assert.Equal("preferences - sound effects off, ambience off, haptics off, ads on", game.Line("panel"));
        game.Do("CloseSettingsPrefsPanel");
        Assert.Null(game.Line("panel"));
        // The rebuilt game must show the same three settings off, proving the toggles were saved.
        game = game.Again();
        game.Do("MenuButtonMouseDown", "MenuButtonMouseUp", "SettingsPrefsButtonClick");
        Assert.Equal("preferences - sound effects off, ambience off, haptics off, ads on", game.Line("panel"));
        game.Do("CloseSettingsPrefsPanel", "MenuButtonMouseDown", "MenuButtonMouseUp", "CloseSettingsPanel");
        Assert.Null(game.Line("panel"));
    }

    [Fact]
    public void TheMenuGoesHomeAndSendsMail()
    {
        Play game = Play.First();
        game.Do("MenuButtonMouseDown", "MenuButtonMouseUp", "HomeSettingButtonClick");
        Assert.Equal("Home", game.Line("screen"));
        // Going home from the menu also closes the menu panel.
        Assert.Null(game.Line("panel"));
        game.Do("SendEmail");
        // The feedback mail is logged as an OpenURL call with a mailto link whose subject encodes
        // its spaces as %20.
        Assert.Contains("OpenURL: mailto:support@telvanex.com?subject=Feedback%20for%20Word%20Therapy%20v1.0%20", game.Log);
    }

    [Fact]
    public void ADragOnAPackTileScrollsTheLevelList()
    {
        Play game = Play.At(1, 1, 2);
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp", "scroll 120");
        // The list reports the same 120 offset that the drag moved it by.
        Assert.Equal("120", game.Line("list scrolled"));
    }

    [Fact]
    public void TheSceneButtonsAnswer()
    {
        Play game = Play.At(1, 1, 2);
        // The sequence opens level select, picks pack 1 1 and fires the pack and sound handlers,
        // then SelectLevelPlaceholder enters the current sub-level, 2.
        game.Do("PlayButtonMouseDown", "PlayButtonMouseUp", "pack 1 1", "PackMouseDown", "PackMouseUp", "PlayPanelButtonSound", "SelectLevelPlaceholder");
        Assert.Equal("Game", game.Line("screen"));
        Assert.Equal("Awe I - 2", game.Line("title"));
    }
}
