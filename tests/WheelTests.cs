/*
 * Drives the letter wheel on the first level: a drag spells letter by letter, dragging back onto
 * an earlier letter drops the later ones, letting go checks the word, shuffling reorders the
 * letters, and the wheel leaves once the last word is found.
 */
using System.Linq;
using Xunit;

/// <summary>The letter wheel: dragging, moving back, letting go, shuffling, and its end after a win.</summary>
public class WheelTests
{
    [Fact]
    public void ADragSpellsMovingBackUndoesAndLettingGoChecks()
    {
        Play game = Play.First();
        game.Do("drag TEA");
        Assert.Equal("TEA", game.Line("spelled"));
        Assert.NotNull(game.Line("line"));
        game.Do("drag E");
        Assert.Equal("TE", game.Line("spelled"));
        game.Do("drag A", "release");
        Assert.Null(game.Line("spelled"));
        Assert.Equal(new[] { "T", "E+#", "A" }, game.Board);

        // A minute into the level, letting go still checks the word.
        game = Play.First();
        // Waiting until 59 and then 61 on UI.time puts the drag before the one-minute mark and the
        // release after it.
        game.Do("wait " + (int)(59 - game.Host.UI.time), "drag TEA");
        game.Do("wait " + (int)(61 - game.Host.UI.time), "release");
        Assert.Equal(new[] { "T", "E+#", "A" }, game.Board);
    }

    [Fact]
    public void ShuffleMovesTheLettersAndADragStillSpellsByLetter()
    {
        Play game = Play.First();
        string before = game.Line("wheel");
        game.Do("ShuffleButtonMouseDown", "ShuffleButtonMouseUp");
        string after = game.Line("wheel");
        Assert.NotEqual(before, after);
        // Sorting both strings shows that the same letters are kept, only in another order.
        Assert.Equal(before.OrderBy(c => c), after.OrderBy(c => c));
        game.Do("spell TEA");
        Assert.Equal(new[] { "T", "E+#", "A" }, game.Board);
    }

    [Fact]
    public void AfterTheLastWordTheWheelGoesAndTheLevelCompleteViewOpens()
    {
        Play game = Play.First();
        game.Do("spell TEA");
        Assert.Equal("T A E", game.Line("wheel"));
        game.Do("spell EAT");
        Assert.Null(game.Line("wheel"));
        Assert.Equal("1/5 Levels Complete", game.Line("level complete"));
    }
}
