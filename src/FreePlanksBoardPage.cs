/*
 * Runs a plank puzzle on a square grid of border-path tiles. The player marks tile borders, and
 * after each border tap, undo, restart or puzzle load the grid is split into bordered regions.
 * Each three-tile region that holds a nail is drawn as a wooden plank, and every other region is
 * cleared. Nail positions come from the initial setup string ('O' per tile), and each tile's
 * target border comes from the solution string. FillPlanks keeps no state of its own and rebuilds
 * all plank images from the current borders, so repeated calls give the same picture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace LogicGames2
{
  [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
  public class FreePlanksBoardPage : BorderPathBaseBoardPage
  {
    private string woodH = "Images/TileContent/wood horizontal.jpg";

    /// <summary>
    /// Passes null as the base's second argument. The undo and restart handlers only redraw planks,
    /// since borders changed by them would otherwise leave stale plank images.
    /// </summary>
    public FreePlanksBoardPage()
        : base(GameType.FreePlanks, null)
    {
      this.allowBoardBorderTaps = false;
      this.UndoFired += new System.EventHandler(this.PlanksBoardPage_UndoFired);
      this.RestartFired += new System.EventHandler(this.PlanksBoardPage_RestartFired);
    }

    protected override void OnPuzzleLoadCompleted()
    {
      base.OnPuzzleLoadCompleted();

      this.FillPlanks();
    }

    private void PlanksBoardPage_UndoFired(object sender, System.EventArgs e)
    {
      FillPlanks();
    }

    private void PlanksBoardPage_RestartFired(object sender, System.EventArgs e)
    {
      FillPlanks();
    }

    /// <summary>
    /// initialSetup must be set before the loop, because CreateBoardTile reads it by tile index to
    /// place nails. Tiles are numbered row by row, so on a 5x5 board row 2, column 3 gets index
    /// 2*5+3 = 13, the same position used in both puzzle strings.
    /// </summary>
    protected override void SetupBoard()
    {
      this.initialSetup = this.puzzleDetails[2];
      this.solutionString = this.puzzleDetails[3];

      tileWidth = MiddleBarView.Frame.Width / (float)boardSize;
      SetupBoardGrid(boardSize, 0);

      int tileIndex = 0;
      BoardTile tile = null;
      for (int i = 0; i < boardSize; i++)
        for (int j = 0; j < boardSize; j++)
        {
          tile = CreateBoardTile(tileIndex);
          base.AddTileToBoardGrid(tile, i, j);
          tileIndex++;
        }
    }

    protected override BoardTile CreateBoardTile(int tileIndex)
    {
      BorderPathBoardTile tile = new BorderPathBoardTile(this, this.tileWidth, tileIndex,
          BaseBoardPage.ContentBrush.Accent, 0.6f);
      tile.BorderTapped += new BorderPathBoardTileTapped(tile_BorderTapped);
      // Multicast handlers run in the order they were added, so planks are redrawn after
      // tile_BorderTapped has handled the tap. The tile receives the return value of the last
      // handler, which here is always true.
      tile.BorderTapped += new BorderPathBoardTileTapped(this.plankTile_BorderTapped);
      tile.RestoreBorderTriggered += new BorderPathBoardTileRestoreHandler(tile_RestoreBorderTriggered);
      tile.SetBorder(TileBorders.MinTileBorders);

      if (this.initialSetup[tileIndex] == 'O') // A nail
        tile.SetBackgroundItem2(BaseBoardPage.BoardTileContentType.Image, null, "Images/TileContent/nail_head.png",
            BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1);

      this.tiles.Add(tile);

      return tile;
    }

    protected bool plankTile_BorderTapped(BorderPathBoardTile sender, TileSide tapPosition)
    {
      this.FillPlanks();

      return true;
    }

    /// <summary>
    /// A null or empty solution string counts as unsolved. Each tile's marked border value is
    /// compared with its solution character decoded by ParseCharEsa, and the first mismatch ends
    /// the check. With highlighting on, planks are redrawn after HighlightError so their images
    /// follow the tile's current borders.
    /// </summary>
    protected override bool CheckSolution(bool highlightError)
    {
      if (String.IsNullOrEmpty(this.solutionString))
        return false;

      for (var index = 0; index < (this.boardSize * this.boardSize); ++index)
      {
        BorderPathBoardTile tile = (BorderPathBoardTile)this.tiles[index];
        int solutionValue = BaseBoardPage.ParseCharEsa(this.solutionString[index], 'Z');
        if (solutionValue != (int)tile.MarkedBorderPath)
        {
          if (highlightError)
          {
            base.HighlightError(tile);
            this.FillPlanks();
          }

          return false;
        }
      }

      return true;
    }

    private void FillPlanks()
    {
      string tilesBorderLayoutString = RegionHelper.GetBorderLayout(this.tiles.ToArray());
      List<int[]> sectionsList = RegionHelper.FindRegionsList(tilesBorderLayoutString, this.boardSize);
      foreach (int[] regionIndexes in sectionsList)
      {
        // Example: a region {6,7,8} with initialSetup[7] == 'O' gets wood on all three tiles. A
        // three-tile region without a nail, or a region of any other size, is cleared to
        // EmptyUndefined instead.
        bool ready = false;
        if (regionIndexes.Length == 3)
        {
          for (int index = 0; index < 3; index++)
            if (this.initialSetup[regionIndexes[index]] == 'O') // A nail
            {
              ready = true;
              break;
            }
        }

        if (ready)
        {
          for (int index = 0; index < 3; index++)
            this.tiles[regionIndexes[index]].SetBackgroundItem(BaseBoardPage.BoardTileContentType.Image, null, this.woodH, BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1, true);
        }
        else
        {
          for (int index = 0; index < regionIndexes.Length; index++)
            this.tiles[regionIndexes[index]].SetBackgroundItem(BaseBoardPage.BoardTileContentType.EmptyUndefined, null, null, BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1, true);
        }
      }
    }
  }
}
