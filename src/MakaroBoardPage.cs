/*
 * Builds and checks a Makaro board in which the player fills numbered cells inside regions marked
 * by thick borders. SetupBoard first creates every tile from the layout string and places it. It
 * then draws the region borders and, region by region, gives each open cell the numbers 1 to the
 * region's size as choices. That second pass relies on the tiles list already being filled in
 * index order. CheckSolution compares each tile's fixed text with the solution string, and
 * HighlightError sets a wrong tile to its solution value.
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
  public class MakaroBoardPage : BaseBoardPage
  {
    /// <summary>
    /// Holds the border layout read in SetupBoard. Both BorderUp and the region search read it
    /// after the tiles exist.
    /// </summary>
    string bordersLayout = "";

    public MakaroBoardPage() : base(GameType.Makaro, " \u06DD۞?") { }

    protected override void SetupBoard()
    {
      initialSetup = puzzleDetails[2];
      bordersLayout = puzzleDetails[3];
      solutionString = puzzleDetails[4];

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

      // Borders are drawn only after every tile has been placed in the grid, using a thickness of
      // 3 and a factor of 0.2.
      BorderUp(bordersLayout, 3f, 0.2f);

      // Each region comes back as an array of tile indices, and its length is the highest number
      // allowed in it.
      var list = RegionHelper.FindRegionsList(bordersLayout, boardSize);

      foreach (var r in list)
      {
        int LenRegion = r.Length;
        for (var i = 0; i < r.Length; i++)
        {
          index = r[i];
          var tile2 = tiles[index];
          // Only open cells get number choices. They are added after the blank state from
          // CreateBoardTile, so a cell in a 3-tile region cycles through blank, "1", "2", "3" and
          // then the note.
          if (initialSetup[index] == '.')
          {
            for (int k = 0; k < LenRegion; k++)
              tile2.AddPossibleContent(BoardTileContentType.TextFixed, $"{k + 1}", null, ContentBrush.Normal, FillShape.Square, 1f);
            tile2.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1f);
          }
        }
      }
    }

    protected override BoardTile CreateBoardTile(int tileIndex)
    {
      var tile = new BoardTile(this, tileWidth, tileIndex);

      var initialChar = initialSetup[tileIndex];
      switch (initialChar)
      {
        // Each fixed kind of tile ('#', the arrows and the default given digit) gets one possible
        // content and is cycled once, so that content is shown from the start. None of them gets a
        // Tapped handler.
        case '#':
          tile.AddPossibleContent(BoardTileContentType.FullSure, null, null, ContentBrush.Subtle, FillShape.Square, 0.5f);
          tile.CycleContent();
          break;
        // The four arrow cases differ only in direction. Each shades the tile and shows a green
        // arrow image.
        case '<':
          {
            tile.SetBackground(ContentBrush.Subtle);
            tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.GetArrow(Direction.Left, ImageHelper.ArrowColour.Green), ContentBrush.Subtle, FillShape.EmptyCircle, 1f);
            tile.CycleContent();
            break;
          }
        case '>':
          {
            tile.SetBackground(ContentBrush.Subtle);
            tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.GetArrow(Direction.Right, ImageHelper.ArrowColour.Green), ContentBrush.Subtle, FillShape.EmptyCircle, 1f);
            tile.CycleContent();
            break;
          }
        case '^':
          {
            tile.SetBackground(ContentBrush.Subtle);
            tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.GetArrow(Direction.Up, ImageHelper.ArrowColour.Green), ContentBrush.Subtle, FillShape.EmptyCircle, 1f);
            tile.CycleContent();
            break;
          }
        case 'v':
          {
            tile.SetBackground(ContentBrush.Subtle);
            tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.GetArrow(Direction.Down, ImageHelper.ArrowColour.Green), ContentBrush.Subtle, FillShape.EmptyCircle, 1f);
            tile.CycleContent();
            break;
          }
        // An open cell gets only its blank state here. Its number and note choices are added later
        // by SetupBoard once region sizes are known.
        case '.':
          tile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f);
          tile.Tapped += tile_Tapped;
          tile.Held += tile_Held;
          break;
        default:
          tile.AddPossibleContent(BoardTileContentType.TextFixed, initialSetup[tileIndex].ToString(), null, ContentBrush.Subtle, FillShape.Square, 1f);
          tile.CycleContent();
          break;
      }

      tiles.Add(tile);

      return tile;
    }

    /// <summary>
    /// An empty solution string always fails the check. Otherwise each tile whose solution
    /// character is not '#' must show exactly that character as fixed text. The scan stops at the
    /// first mismatch.
    /// </summary>
    protected override bool CheckSolution(bool highlightError)
    {
      if (solutionString.Length == 0)
        return false;
      for (int i = 0; i < boardSize * boardSize; i++)
      {
        var tile = tiles[i];
        if (solutionString[i] != '#')
        {
          if (tile.GetCurrentFixedTextValue() != solutionString[i].ToString())
          {
            if (highlightError) HighlightError(tile);
            return false;
          }
        }
      }
      return true;
    }

    protected override void HighlightError(BoardTile tile)
    {
      // Selects the solution's value among the tile's text contents and keeps the returned status
      // in puzzleStatus.
      var status = tile.SelectTextFixedValue(solutionString[tile.Index].ToString());
      puzzleStatus.Add(status);
      tile.Blink(BlinkType.Opacity);
    }
  }
}
