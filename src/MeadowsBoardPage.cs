/*
 * Builds a Meadows board in which the player draws borders between tiles and the enclosed areas
 * are repainted after each change. Tiles marked 'O' carry a hole image. FillMeadows passes the
 * tiles, the layout and the 'O' marker to RegionHelper.FillRegions with a forest image. Repainting
 * is triggered after loading, restart, undo, every border tap and every solution check, so the
 * fill follows the current borders.
 */
using System;
using Java.Interop;
using Android.Widget;
using Android.Content;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;

namespace LogicGames2
{
  [Activity]
  public class MeadowsBoardPage : BorderPathBaseBoardPage
  {
    public MeadowsBoardPage() : base(GameType.Meadows, null)
    {
      // Taps on the outer board edge are turned off here.
      allowBoardBorderTaps = false;
      RestartFired += Handle_RestartFired;
      // Undo repaints without reading its event arguments.
      UndoFired += (sender, e) => FillMeadows();
    }

    protected override void OnPuzzleLoadCompleted()
    {
      // The base load runs first so that the tiles exist before they are filled.
      base.OnPuzzleLoadCompleted();
      FillMeadows();
    }

    protected override void SetupBoard()
    {
      initialSetup = puzzleDetails[2];
      solutionString = puzzleDetails[3];

      tileWidth = (float)MiddleBarView.Frame.Width / boardSize;

      SetupBoardGrid(boardSize, 0);

      int index = 0;
      BoardTile tile = null;

      for (var row = 0; row < boardSize; row++)
      {
        for (var col = 0; col < boardSize; col++)
        {
          tile = CreateBoardTile(index);

          AddTileToBoardGrid(tile, row, col);

          index++;
        }
      }
    }

    protected override BoardTile CreateBoardTile(int tileIndex)
    {
      var tile = new BorderPathBoardTile(this, tileWidth, tileIndex,
                                   ContentBrush.Accent,
                                   0.6f);
      tile.BorderTapped += tile_BorderTapped;
      // Two handlers are attached, and the repaint runs after tile_BorderTapped. Because the event
      // returns a value, the caller receives the result of the last handler, which is this true.
      tile.BorderTapped += delegate
      {
        FillMeadows();
        return true;
      };
      tile.RestoreBorderTriggered += tile_RestoreBorderTriggered;

      tile.SetBorder(TileBorders.MinTileBorders);
      // Only 'O' marks a hole. FillMeadows receives the same character as its marker.
      if (initialSetup[tileIndex] == 'O')
        tile.SetBackgroundItem2(BoardTileContentType.Image, null, "Images/TileContent/ice_hole.png", ContentBrush.Normal, FillShape.Square, 1f);

      tiles.Add(tile);

      return tile;
    }
    private void FillMeadows()
    {
      RegionHelper.FillRegions(tiles, "Images/TileContent/forest.png", initialSetup, 'O');
    }

    private void Handle_RestartFired(object sender, EventArgs e)
    {
      FillMeadows();
    }
    /// <summary>
    /// The base check runs first and the fill follows it, so the painted areas match the board as
    /// the check leaves it. The base result is returned unchanged.
    /// </summary>
    protected override bool CheckSolution(bool highlightError)
    {
      var rtn = base.CheckSolution(highlightError);
      FillMeadows();
      return rtn;
    }
  }
}
