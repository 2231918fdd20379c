/*
 * Opens WaterFun's shipped puzzle and clicks tile 5 to check which tiles of the region take water
 * or the dry mark. It then checks that undo takes a flood back one tile per step.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static LogicGames2.BaseBoardPage;

namespace LogicGames2.Tests
{
  /// <summary>
  /// WaterFun's flood over a region of the shipped puzzle: tiles 0, 1, 5, 6, 10 and 11 (rows 0-2,
  /// columns 0-1).
  /// </summary>
  public class WaterFunTests
  {
    [Fact]
    public void WaterSpreadsBesideAndBelowItsTileAndTheDryMarkBesideAndAbove()
    {
      var tiles = Phone.Tiles(Phone.Open(GameType.WaterFun));
      BoardTileContentType[] Contents(params int[] indexes) => indexes.Select(i => tiles[i].CurrentContentType).ToArray();

      // The first click marks tile 5 dry. Its row (5, 6) and the row above (0, 1) become
      // EmptySure, and the row below stays untouched.
      tiles[5].PerformClick();
      Assert.All(Contents(0, 1, 5, 6), content => Assert.Equal(BoardTileContentType.EmptySure, content));
      Assert.All(Contents(10, 11), content => Assert.Equal(BoardTileContentType.EmptyUndefined, content));

      // The second click floods tile 5. Its row and the row below become Image, while the dry
      // marks above stay.
      tiles[5].PerformClick();
      Assert.All(Contents(5, 6, 10, 11), content => Assert.Equal(BoardTileContentType.Image, content));
      Assert.All(Contents(0, 1), content => Assert.Equal(BoardTileContentType.EmptySure, content));
    }

    [Fact]
    public void EachUndoAfterAFloodTakesBackOneTileUntilTheStartingBoard()
    {
      var page = Phone.Open(GameType.WaterFun);
      var tiles = Phone.Tiles(page);
      var start = tiles.Select(Phone.Drawn).ToList();
      tiles[5].PerformClick();
      tiles[5].PerformClick();

      while (Phone.Field<List<TileStatus>>(page, "puzzleStatus").Count > 0)
      {
        var board = tiles.Select(Phone.Drawn).ToList();
        Phone.Press("Undo");
        // Exactly one tile's drawing must change on each Undo, so a flood is undone one tile per
        // step.
        Assert.Single(tiles.Where((tile, i) => Phone.Drawn(tile) != board[i]));
      }

      Assert.Equal(start, tiles.Select(Phone.Drawn));
    }
  }
}
