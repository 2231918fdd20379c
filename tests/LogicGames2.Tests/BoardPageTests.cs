/*
 * Drives the Kuroshuto board through the Phone helper as a user would: it opens the page from the
 * launcher, clicks and long-clicks a tile, and presses the Undo, Restart and Hint buttons. Results
 * are checked through each tile's content type, note text or drawn output. The last two tests
 * cover a NumberCross hint over notes and the single-character number reader.
 */
using System.Linq;
using Xunit;
using static LogicGames2.BaseBoardPage;

namespace LogicGames2.Tests
{
  /// <summary>
  /// The board base: taps, notes, undo, restart and hint on a content page (Kuroshuto).
  /// </summary>
  public class BoardPageTests
  {
    /// <summary>
    /// Start resets InvertTapOrder to false, so the flag is set after it and before the game button
    /// opens the page. The returned tile sits at the first '.' of initialSetup, which the tests
    /// treat as free to change.
    /// </summary>
    private static (BaseBoardPage page, BoardTile tile) OpenKuroshuto(bool invertTapOrder = false)
    {
      Phone.Start();
      AppDelegate.InvertTapOrder = invertTapOrder;
      Phone.Press(nameof(GameType.Kuroshuto));
      var page = (BaseBoardPage)Android.App.ActivityHost.Top;
      return (page, Phone.Tiles(page)[Phone.Field<string>(page, "initialSetup").IndexOf('.')]);
    }

    [Theory]
    [InlineData(false, BoardTileContentType.EmptySure, BoardTileContentType.Image)]
    [InlineData(true, BoardTileContentType.Image, BoardTileContentType.EmptySure)]
    public void TapsCycleThePagesMarksSkippingTheNote(bool invertTapOrder, BoardTileContentType first, BoardTileContentType second)
    {
      var (_, tile) = OpenKuroshuto(invertTapOrder);

      // Select is lazy, so the three clicks run only when ToArray enumerates it below, once each
      // and in order.
      var seen = Enumerable.Range(0, 3).Select(i =>
      {
        tile.PerformClick();
        return tile.CurrentContentType;
      });

      // The third click brings the tile back to EmptyUndefined, so the tap cycle has three states
      // and none of them is Note.
      Assert.Equal(new[] { first, second, BoardTileContentType.EmptyUndefined }, seen.ToArray());
    }

    [Fact]
    public void HoldOpensTheNotePanelWhoseButtonsToggleCharsInTheNote()
    {
      var (_, tile) = OpenKuroshuto();
      // The note panel's "█" button must not be visible before the hold.
      Assert.Null(Phone.Find("█"));

      tile.PerformLongClick();
      Phone.Press("3");
      Phone.Press("█");
      Assert.Equal(BoardTileContentType.Note, tile.CurrentContentType);
      Assert.Contains("text 3█", Phone.Drawn(tile));

      // Pressing a character already in the note removes it, so "3█" becomes "█".
      Phone.Press("3");
      Assert.Equal("█", tile.NoteText);
      Phone.Press(" ");
      Assert.Equal("", tile.NoteText);
    }

    [Fact]
    public void UndoTakesBackTheMovesOneByOne()
    {
      var (_, tile) = OpenKuroshuto();
      tile.PerformClick();
      tile.PerformClick();

      // With the default order, the two clicks went EmptyUndefined, then EmptySure, then Image, so
      // one Undo leaves EmptySure.
      Phone.Press("Undo");
      Assert.Equal(BoardTileContentType.EmptySure, tile.CurrentContentType);
      Phone.Press("Undo");
      // The second Undo reaches EmptyUndefined, and a third with nothing left to undo must not
      // change it.
      Phone.Press("Undo");
      Assert.Equal(BoardTileContentType.EmptyUndefined, tile.CurrentContentType);
    }

    [Fact]
    public void RestartGivesBackTheStartingBoardWithNothingToUndo()
    {
      var (page, tile) = OpenKuroshuto();
      var start = Phone.Tiles(page).Select(Phone.Drawn).ToList();
      tile.PerformClick();
      tile.PerformLongClick();

      Phone.Press("Restart");
      // Tiles are read again because Restart builds new tile objects, and the old one is no longer
      // in the list.
      Assert.Equal(start, Phone.Tiles(page).Select(Phone.Drawn));
      Assert.DoesNotContain(tile, Phone.Tiles(page));

      // Undo right after Restart is expected to leave the starting board unchanged.
      Phone.Press("Undo");
      Assert.Equal(start, Phone.Tiles(page).Select(Phone.Drawn));
    }

    [Fact]
    public void HintCorrectsTheFirstWrongTileAsAMoveThatUndoTakesBack()
    {
      var (page, _) = OpenKuroshuto();
      var tiles = Phone.Tiles(page);
      var start = tiles.Select(Phone.Drawn).ToList();
      var firstTarget = Phone.Field<string>(page, "solutionString").IndexOf('#');

      Phone.Press("Hint");
      // Only the tile at the first '#' of the solution may draw differently after the hint.
      var changed = Enumerable.Range(0, tiles.Count).Where(i => Phone.Drawn(tiles[i]) != start[i]);
      Assert.Equal(new[] { firstTarget }, changed.ToArray());
      Assert.Equal(BoardTileContentType.Image, tiles[firstTarget].CurrentContentType);

      Phone.Press("Undo");
      Assert.Equal(start, tiles.Select(Phone.Drawn));
    }

    [Fact]
    public void NumberCrossCountsANoteAsATileNotCrossedOut()
    {
      var page = Phone.Open(GameType.NumberCross);
      var tiles = Phone.Tiles(page);
      var crossedOut = Enumerable.Range(0, tiles.Count).Where(i => Phone.Field<string>(page, "solutionString")[i] == '#').ToList();
      // A long click puts a note on every tile the solution crosses out.
      crossedOut.ForEach(i => tiles[i].PerformLongClick());

      Phone.Press("Hint");
      // The hint still marks the first of them FullSure, so a note does not count as crossed out,
      // and no solved toast appears.
      Assert.Equal(BoardTileContentType.FullSure, tiles[crossedOut[0]].CurrentContentType);
      Assert.False(Phone.SolvedShown);
    }

    [Theory]
    [InlineData('7', 'Z', 7)]
    [InlineData('F', 'F', 15)]
    [InlineData('G', 'F', -1)]
    [InlineData('.', 'Z', -1)]
    public void ParseCharEsaReadsDigitsThenLettersUpToTheBound(char c, char maxChar, int value)
    {
      // Digits come first, then letters, so 'A' is 10 and 'F' is 15. 'G' is past the bound 'F' and
      // '.' is no digit, so both give -1. Valid values map back to the same character.
      Assert.Equal(value, ParseCharEsa(c, maxChar));

      if (value >= 0)
        Assert.Equal(c, Helpers.GetCharEsa(value));
    }
  }
}
