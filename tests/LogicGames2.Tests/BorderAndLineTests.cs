/*
 * Checks the tiles of border and line games, which change when a point near a side's middle is
 * touched through Phone.Touch. It also checks how RegionHelper splits a board into regions. Border
 * layouts here are strings with one character per tile: the sum of that tile's walled TileSide
 * flags, written with GetCharEsa. WallsBetween builds such a layout from per-tile labels, and
 * WallIn touches every unwalled side of a region that faces another tile, which should close the
 * region and fill it with its picture.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using TileSide = LogicGames2.BorderPathBaseBoardPage.TileSide;

namespace LogicGames2.Tests
{
  /// <summary>
  /// Walls and lines drawn by touching tile sides, and the regions they make.
  /// </summary>
  public class BorderAndLineTests
  {
    [Fact]
    public void ASideTapWallsBothTilesUndoTakesItBackAndTheEdgeIsRefused()
    {
      var tiles = Phone.Tiles(Phone.Open(GameType.Meadows)).Cast<BorderPathBoardTile>().ToList();

      // One touch walls both sides of the shared edge: Right on tile 0 and Left on tile 1.
      Phone.Touch(tiles[0], TileSide.Right);
      Assert.Equal(TileSide.Right, tiles[0].MarkedBorderPath);
      Assert.Equal(TileSide.Left, tiles[1].MarkedBorderPath);

      Phone.Press("Undo");
      // Tile 0's left side is the board edge, and a None touch hits the centre. Neither may add a
      // wall, so both tiles must end with no marks.
      Phone.Touch(tiles[0], TileSide.Left);
      Phone.Touch(tiles[0], TileSide.None);
      Assert.Equal(TileSide.None, tiles[0].MarkedBorderPath | tiles[1].MarkedBorderPath);
    }

    [Theory]
    [InlineData(GameType.TetrominoPegs)]
    [InlineData(GameType.FlowerBeds)]
    public void ASideFacingAPegOrHedgeCannotBeTapped(GameType game)
    {
      var page = Phone.Open(game);
      var tiles = Phone.Tiles(page).Cast<BorderPathBoardTile>().ToList();
      var setup = Phone.Field<string>(page, "initialSetup");
      var size = Phone.Field<int>(page, "boardSize");

      // The index check keeps the tile out of the last column, so Index + 1 is its right neighbour
      // in the same row and is a '#' tile.
      var tile = tiles.First(t => setup[t.Index] != '#' && t.Index % size < size - 1 && setup[t.Index + 1] == '#');
      var before = tile.MarkedBorderPath;
      Phone.Touch(tile, TileSide.Right);

      Assert.Equal(before, tile.MarkedBorderPath);
      // The side facing the peg or hedge starts walled, and touching it leaves the marks as they
      // were.
      Assert.True(before.HasFlag(TileSide.Right));
    }

    [Fact]
    public void ALineTapJoinsTwoTileCentresAndUndoSplitsThem()
    {
      var tiles = Phone.Tiles(Phone.Open(GameType.Kuroshiro)).Cast<LinePathBoardTile>().ToList();

      // Tile 0 is in row 0, so its top side is the board edge. After both touches only the link
      // between tiles 0 and 1 should exist, and line tiles carry no border marks.
      Phone.Touch(tiles[1], TileSide.Left);
      Phone.Touch(tiles[0], TileSide.Top);
      Assert.Equal(TileSide.Right, tiles[0].LinePathValues);
      Assert.Equal(TileSide.Left, tiles[1].LinePathValues);
      Assert.Equal(TileSide.None, tiles[0].MarkedBorderPath);

      Phone.Press("Undo");
      Assert.Equal(TileSide.None, tiles[0].LinePathValues | tiles[1].LinePathValues);
    }

    [Fact]
    public void KoburinsHoldTogglesTheFullMark()
    {
      var page = Phone.Open(GameType.Koburin);
      var tile = Phone.Tiles(page)[Phone.Field<string>(page, "initialSetup").IndexOf('.')];

      tile.PerformLongClick();
      // The first hold sets FullSure, which is ContentIndex 1 here, and a second hold sets it back
      // to 0.
      Assert.Equal(BaseBoardPage.BoardTileContentType.FullSure, tile.CurrentContentType);
      tile.PerformLongClick();
      Assert.Equal(0, tile.ContentIndex);
      Phone.Press("Undo");
      Assert.Equal(1, tile.ContentIndex);
    }

    [Fact]
    public void KoburinsUndoAfterAHintThatClearsAFullMarkGivesBackTheStartingBoard()
    {
      var page = Phone.Open(GameType.Koburin);
      var tiles = Phone.Tiles(page).Cast<LinePathBoardTile>().ToList();
      var start = tiles.Select(Phone.Drawn).ToList();

      tiles[0].PerformLongClick();
      Phone.Touch(tiles[0], TileSide.Right);
      Phone.Press("Hint");
      Assert.Equal(0, tiles[0].ContentIndex);

      // puzzleStatus holds the undoable steps. Each Undo must shrink it for this loop to end, and
      // emptying it must undo the hint as well as both moves.
      while (Phone.Field<List<TileStatus>>(page, "puzzleStatus").Count > 0)
        Phone.Press("Undo");

      Assert.Equal(start, tiles.Select(Phone.Drawn));
    }

    [Theory]
    [InlineData(GameType.FreePlanks, true, "wood horizontal.jpg")]
    [InlineData(GameType.Meadows, true, "forest.png")]
    [InlineData(GameType.FlowerBedsAndPonds, true, "forest.png")]
    [InlineData(GameType.FlowerBedsAndPonds, false, "sea.png")]
    [InlineData(GameType.TetrominoPegs, false, "tetris_")]
    public void ClosingARegionFillsIt(GameType game, bool withO, string image)
    {
      var page = Phone.Open(game);
      var tiles = Phone.Tiles(page).Cast<BorderPathBoardTile>().ToList();
      var setup = Phone.Field<string>(page, "initialSetup");
      var solution = Phone.Field<string>(page, "solutionString");
      var size = Phone.Field<int>(page, "boardSize");

      // TetrominoPegs' solution holds one letter per piece rather than walls, so WallsBetween
      // first turns it into a border layout.
      var regions = game == GameType.TetrominoPegs ? RegionHelper.FindRegionsList(WallsBetween(solution, size), size)
        : RegionHelper.FindRegionsList(solution, size);
      // The region is the first one whose 'O' content matches withO and which is not made only of
      // '#' tiles. The 'tetris_' prefix matches whichever tetromino picture it takes.
      var region = regions.First(r => r.Any(i => setup[i] == 'O') == withO && !r.All(i => setup[i] == '#'));
      Assert.DoesNotContain(image, Phone.Drawn(tiles[region[0]]));

      WallIn(tiles, region);
      Assert.All(region, i => Assert.Contains("image Images/TileContent/" + image, Phone.Drawn(tiles[i])));
    }

    [Fact]
    public void AFlowerBedWalledInRoundItsFlowerShowsAsABedUntilItsLastWallIsUndone()
    {
      var page = Phone.Open(GameType.FlowerBeds);
      var tiles = Phone.Tiles(page).Cast<BorderPathBoardTile>().ToList();
      var setup = Phone.Field<string>(page, "initialSetup");
      // The bed is the first three-tile region of the solution that holds an 'O' in the setup.
      var bed = RegionHelper.FindRegionsList(Phone.Field<string>(page, "solutionString"), Phone.Field<int>(page, "boardSize"))
        .First(r => r.Length == 3 && r.Any(i => setup[i] == 'O'));
      const string unfinished = "image Images/TileContent/forest.png@50%";
      Assert.All(bed, i => Assert.Contains(unfinished, Phone.Drawn(tiles[i])));

      WallIn(tiles, bed);
      Assert.All(bed, i => Assert.Contains("image Images/TileContent/forest.png@70%", Phone.Drawn(tiles[i])));

      // Undoing only the last wall reopens the bed, so its tiles drop back from 70% to 50%.
      Phone.Press("Undo");
      Assert.All(bed, i => Assert.Contains(unfinished, Phone.Drawn(tiles[i])));
    }

    /// <summary>
    /// Touches every side between the region and the rest of the board that has no wall yet.
    /// </summary>
    private static void WallIn(List<BorderPathBoardTile> tiles, int[] region)
    {
      // BoardHelper.GetTileAt takes a list of BoardTile, hence the cast.
      var boardTiles = tiles.Cast<BoardTile>().ToList();

      // Board-edge sides have no neighbouring tile and fail the pattern. Sides toward the region's
      // own tiles and sides already walled are skipped too.
      foreach (var i in region)
        foreach (var side in BoardHelper.Sides)
          if (BoardHelper.GetTileAt(boardTiles, side, i) is BoardTile other && !region.Contains(other.Index) && !tiles[i].MarkedBorderPath.HasFlag(side))
            Phone.Touch(tiles[i], side);
    }

    [Theory]
    [InlineData("40" + "40", new[] { 0, 2 })]
    [InlineData("01" + "01", new[] { 0, 2 })]
    [InlineData("00" + "00", new[] { 0, 1, 2, 3 })]
    public void RegionsSplitWhereEitherTileHasTheWall(string layout, int[] firstRegion)
    {
      // With walls only on the left tiles, or only on the right ones, tiles 0 and 2 form the first
      // region. With no walls at all, every tile is in one region.
      Assert.Equal(firstRegion, RegionHelper.FindRegionsList(layout, 2)[0]);
    }

    [Fact]
    public void LitsoRegionsAreNamedByTheirShapeOrDotted()
    {
      var labels = "aaaap" + "ssttt" + "xsstl" + "oomml" + "oomll";
      // Index 4 is '#' in the setup and stays '#'. The four-tile I, S, T, L and O shapes get their
      // letters, while the one-tile 'x' and the three-tile 'm' regions get '.'.
      var letters = RegionHelper.FindLitsoRegions(WallsBetween(labels, 5), 5, "....#" + new string('.', 20));

      Assert.Equal("IIII#" + "SSTTT" + ".SSTL" + "OO..L" + "OO.LL", new string(letters));
    }

    /// <summary>
    /// The border layout with a wall between every two neighbours with different labels.
    /// </summary>
    private static string WallsBetween(string labels, int size)
    {
      // For each tile, it sums the TileSide values of the sides whose in-board neighbour has a
      // different label. Each sum is written as one character, so a tile surrounded by its own
      // label gives the character for 0.
      return new string(labels.Select((label, i) => Helpers.GetCharEsa(BoardHelper.Sides
        .Where(side => BoardHelper.NeighbourIndex(size, side, i) is int n && n >= 0 && labels[n] != label).Sum(side => (int)side))).ToArray());
    }
  }
}
