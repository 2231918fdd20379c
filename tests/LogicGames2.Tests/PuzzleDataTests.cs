using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Xunit;
using TileSide = LogicGames2.BorderPathBaseBoardPage.TileSide;

namespace LogicGames2.Tests
{
  /// <summary>
  /// Every game from the launcher: its page opens on its shipped puzzle, takes a move of its own
  /// kind, and its solution solves it.
  /// </summary>
  public class PuzzleDataTests
  {
    public static IEnumerable<object[]> Games => Enum.GetValues(typeof(GameType)).Cast<object>().Select(game => new[] { game });

    [Theory]
    [MemberData(nameof(Games))]
    public void EachGameOpensTakesAMoveAndIsSolvedByItsSolution(GameType game)
    {
      var page = Phone.Open(game);
      Assert.Equal(game + "BoardPage", ActivityHost.Top.GetType().Name);

      var tiles = Phone.Tiles(page);
      var size = Phone.Field<int>(page, "boardSize");
      Assert.Equal(size * size, tiles.Count);
      Assert.Contains(tiles, Moves);
      Assert.False(Phone.SolvedShown);

      if (game == GameType.TetrominoPegs)
        TapInTetrominoWalls(tiles.Cast<BorderPathBoardTile>().ToList(), Phone.Field<string>(page, "solutionString"), size);
      else
        for (int i = 0; i < 4 * tiles.Count && !Phone.SolvedShown; i++)
          Phone.Press("Hint");

      Assert.True(Phone.SolvedShown);
    }

    /// <summary>
    /// Taps the tile (or the right side of a border or line tile); true if it changed.
    /// </summary>
    private static bool Moves(BoardTile tile)
    {
      var before = Phone.Drawn(tile);

      if (tile is BorderPathBoardTile)
        Phone.Touch(tile, TileSide.Right);
      else
        tile.PerformClick();

      return Phone.Drawn(tile) != before;
    }

    /// <summary>
    /// Makes the walls between two tiles exactly where the solution's letters differ.
    /// </summary>
    private static void TapInTetrominoWalls(List<BorderPathBoardTile> tiles, string solution, int size)
    {
      foreach (var tile in tiles.Where(t => solution[t.Index] != '#'))
      {
        if (tile.Index % size < size - 1 && solution[tile.Index + 1] != '#'
          && (solution[tile.Index + 1] != solution[tile.Index]) != tile.MarkedBorderPath.HasFlag(TileSide.Right))
          Phone.Touch(tile, TileSide.Right);

        if (tile.Index / size < size - 1 && solution[tile.Index + size] != '#'
          && (solution[tile.Index + size] != solution[tile.Index]) != tile.MarkedBorderPath.HasFlag(TileSide.Bottom))
          Phone.Touch(tile, TileSide.Bottom);
      }
    }
  }
}
