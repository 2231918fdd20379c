/*
 * Builds and checks a Kuroshuto board in which each tile is either an open cell the player cycles
 * through states or a clue tile showing a number. CreateBoardTile gives each kind its own cycle of
 * possible contents and tap handlers. CheckSolution compares only the open cells against the
 * solution string. On the first mismatch it hands that tile to HighlightError, which puts the tile
 * into its solved state and records the change in puzzleStatus.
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
  public class KuroshutoBoardPage : BaseBoardPage
  {
    public KuroshutoBoardPage() : base(GameType.Kuroshuto, " •█1234567890?") { }

    protected override void SetupBoard()
    {
      initialSetup = puzzleDetails[2];
      solutionString = puzzleDetails[3];

      // Tiles are square and share the middle bar's width evenly: a 480-unit-wide bar with
      // boardSize 8 gives tiles 60 units wide.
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
      var tile = new BoardTile(this, tileWidth, tileIndex);
      var initialChar = initialSetup[tileIndex];
      // '.' marks an open cell. The order of AddPossibleContent calls sets the order that taps
      // cycle through: blank, then the sure-empty and target states, then a note.
      if (initialChar == '.')
      {

        tile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f);
        // InvertTapOrder swaps only the middle two states. The blank first state and the note last
        // state stay in place either way.
        if (!AppDelegate.InvertTapOrder)
        {
          tile.AddPossibleContent(BoardTileContentType.EmptySure, null, null, ContentBrush.Normal, FillShape.Square, 1f);
          tile.AddPossibleContent(BoardTileContentType.Image, null, "Images/TileContent/target.png", ContentBrush.Normal, FillShape.Square, 1f);
        }
        else
        {
          tile.AddPossibleContent(BoardTileContentType.Image, null, "Images/TileContent/target.png", ContentBrush.Normal, FillShape.Square, 1f);
          tile.AddPossibleContent(BoardTileContentType.EmptySure, null, null, ContentBrush.Normal, FillShape.Square, 1f);
        }
        tile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1f);
        tile.Tapped += tile_Tapped;
        tile.Held += tile_Held;
      }
      else
      {
        tile.SetBackgroundItem(BoardTileContentType.TextFixed, ParseCharEsa(initialChar, 'Z').ToString(), null, ContentBrush.Normal, FillShape.Square, 1f, true);
        tile.SetBackgroundItem2(BoardTileContentType.Image, null, "Images/128/trebuchet.png", ContentBrush.Normal, FillShape.Circle, .5f);
        tile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f);
        tile.AddPossibleContent(BoardTileContentType.FullSure, null, null, ContentBrush.Normal, FillShape.EmptyCircle, 1f);
        tile.Tapped += tile_Tapped;
      }
      tiles.Add(tile);

      return tile;
    }

    /// <summary>
    /// Scans tiles in index order and stops at the first wrong open cell. A target image is correct
    /// only where the solution has '#'. Every other state is correct only where it has '.'. Clue
    /// tiles are never compared.
    /// </summary>
    protected override bool CheckSolution(bool highlightError)
    {
      for (int i = 0; i < boardSize * boardSize; i++)
      {
        if (initialSetup[i] == '.')
        {
          var tile = tiles[i];
          if (tile.CurrentContentType == BoardTileContentType.Image && solutionString[i] != '#')
          {
            if (highlightError) HighlightError(tile);
            return false;
          }
          if (tile.CurrentContentType != BoardTileContentType.Image && solutionString[i] != '.')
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
      TileStatus status;
      // This maps the solution character back to a tile state. A solution character other than '#'
      // or '.' at this tile throws instead of highlighting.
      if (solutionString[tile.Index] == '#')
        status = tile.SelectImage();
      else if (solutionString[tile.Index] == '.')
        status = tile.SelectEmptySure();
      else
        throw (new Exception("HEY !"));
      // The status returned by the select call goes into puzzleStatus before the tile blinks.
      puzzleStatus.Add(status);
      tile.Blink(BlinkType.Opacity);
    }
  }
}
