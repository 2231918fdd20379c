/*
 * Runs a ham-and-bread puzzle on a boardSize square of playable tiles. These are drawn inside a
 * grid one cell larger, so the extra bottom row and right column can show fixed clue text. The
 * puzzle details supply the clues, the initial setup and a solution string that uses '#' for
 * bread, 'O' for ham and '.' for empty, one character per playable tile in row order. Playable
 * tiles carry five possible contents, and CheckSolution and HighlightError both rely on bread and
 * ham sitting at content indexes 2 and 3. Only playable tiles go into the tiles list, so a tile's
 * list position matches its solution position.
 */
using System;
using System.Drawing;
using System.Linq;

using Android.App;
using Android.Content.PM;

namespace LogicGames2
{
  [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
  public class HamusandoBoardPage : BaseBoardPage
  {		
    private string hamImage = "Images/TileContent/ham_slice.png";
    private string breadImage = "Images/TileContent/bread_slice.png";

    public HamusandoBoardPage()
      : base(GameType.Hamusando, " •۝█?")
    {
    }
		
    protected override void SetupBoard()
    {
      // Clue string splits on '|' and '-' into boardSize bottom-row clues followed by boardSize
      // right-column clues, read in that order below.
      string[] outerBoardFixedValues = this.puzzleDetails[2].Split('|', '-');

      this.initialSetup = this.puzzleDetails[3];
      this.solutionString = this.puzzleDetails[4];

      // The info panel shows the ham image with the number of ham tiles divided by boardSize. For
      // example, 12 'O' characters on a 6x6 board give 2, and integer division drops any
      // remainder.
      int hamsCount = this.solutionString.Where(f => (f == 'O')).Count() / this.boardSize;
      this.SetInfoPanelImages(this.hamImage, hamsCount);

      // This local shadows the field because the grid is one larger than the puzzle. A 4x4 puzzle
      // uses a 5x5 grid whose row 4 and column 4 hold clues, and whose bottom-right corner gets no
      // tile. The small subtraction keeps the row of tiles just under the bar's width.
      int boardSize = this.boardSize + 1;
      this.tileWidth = MiddleBarView.Frame.Width / (float)boardSize - 0.1f;
      SetupBoardGrid(boardSize, 0);

      int tileIndex = 0;
      int outerBoardTileIndex = 0;
      BoardTile tile = null;
      // Clues are used in order: the first boardSize go to the bottom row from left to right, then
      // the next boardSize go to the right column from top to bottom. tileIndex is not advanced
      // here, and these tiles never enter the tiles list.
      for (var i = 0; i < boardSize - 1; i++) // Bottom row
      {
        tile = CreateOuterBoardTile(tileIndex, outerBoardFixedValues[outerBoardTileIndex]);
        AddTileToBoardGrid(tile, boardSize - 1, i);
        outerBoardTileIndex++;
      }
      for (var j = 0; j < boardSize - 1; j++) // Right-hand column
      {
        tile = CreateOuterBoardTile(tileIndex, outerBoardFixedValues[outerBoardTileIndex]);
        AddTileToBoardGrid(tile, j, boardSize - 1);
        outerBoardTileIndex++;
      }
      for (var k = 0; k < boardSize - 1; k++) // Game tiles
        for (var l = 0; l < boardSize - 1; l++)
        {
          tile = CreateBoardTile(tileIndex);
          AddTileToBoardGrid(tile, k, l);
          tileIndex++;
        }
    }

    /// <summary>
    /// Each clue tile gets a single TextFixed content in the subtle brush, no borders and a
    /// fade-in. It has no tap or hold handlers attached.
    /// </summary>
    private BoardTile CreateOuterBoardTile(int tileIndex, string outerBoardFixedValue)
    {
      BoardTile tile = new BoardTile(this, this.tileWidth, tileIndex);

      tile.AddPossibleContent(BaseBoardPage.BoardTileContentType.TextFixed, outerBoardFixedValue,
        null, BaseBoardPage.ContentBrush.Subtle, FillShape.Square, 1);
      tile.CycleContent();

      tile.SetBorder(TileBorders.NoTileBorders);
      tile.FadeIn();

      return tile;
    }

    protected override BoardTile CreateBoardTile(int tileIndex)
    {
      // The order of the contents fixes their ContentIndex values: 0 undefined empty, 1 sure
      // empty, 2 bread, 3 ham (drawn at 80% zoom), 4 note. Reordering them breaks CheckSolution
      // and HighlightError.
      BoardTile tile = new BoardTile(this, this.tileWidth, tileIndex);

      tile.AddPossibleContent(BaseBoardPage.BoardTileContentType.EmptyUndefined,
        null, null, BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1);
      tile.AddPossibleContent(BaseBoardPage.BoardTileContentType.EmptySure,
        null, null, BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1);
      tile.AddPossibleContent(BaseBoardPage.BoardTileContentType.Image, null, this.breadImage,
        BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1);
      tile.AddPossibleContent(BaseBoardPage.BoardTileContentType.Image, null, this.hamImage,
        BaseBoardPage.ContentBrush.Normal, FillShape.Square, 1).ImageZoom = 0.8f;
      tile.AddPossibleContent(BaseBoardPage.BoardTileContentType.Note, null, null,
        BaseBoardPage.ContentBrush.Accent, FillShape.Square, 1);

      tile.Tapped += new System.EventHandler(tile_Tapped);
      tile.Held += new System.EventHandler(tile_Held);

      this.tiles.Add(tile);

      return tile;
    }

    /// <summary>
    /// Any content that is not an image, including notes and both empty kinds, counts as empty and
    /// must match '.'. The loop stops at the first mismatching tile, so at most one tile is
    /// highlighted per check.
    /// </summary>
    protected override bool CheckSolution(bool highlightError)
    {
      for (var tileIndex = 0; tileIndex < (this.boardSize * this.boardSize); ++tileIndex)
      {
        BoardTile tile = this.tiles[tileIndex];
        if (tile.CurrentContentType == BaseBoardPage.BoardTileContentType.Image) // Slice
        {
          if (tile.ContentIndex == 2) // Bread slice
          {
            if (this.solutionString[tileIndex] != '#')
            {
              if (highlightError)
                HighlightError(tile);

              return false;
            }
          }
          else if (tile.ContentIndex == 3) // Ham slice
          {
            if (this.solutionString[tileIndex] != 'O')
            {
              if (highlightError)
                HighlightError(tile);

              return false;
            }
          }
        }
        else // Empty = none
        {
          if (this.solutionString[tileIndex] != '.') // Empty
          {
            if (highlightError)
              HighlightError(tile);

            return false;
          }
        }
      }

      return true;
    }

    protected override void HighlightError(BoardTile tile)
    {
      // The status is captured before the tile is changed, so the entry added to puzzleStatus
      // pairs the player's content with the corrected content taken from the solution.
      TileStatus tileCurrentStatus = new TileStatus(tile);

      if (this.solutionString[tile.Index] == '#') // Bread
        tile.ContentIndex = 2;
      else if (this.solutionString[tile.Index] == 'O') // Ham
        tile.ContentIndex = 3;
      else // Empty
        tile.SelectEmptySure();
      

      this.puzzleStatus.Add(new TileStatus(tile, tileCurrentStatus));
      tile.Blink(BlinkType.Opacity);
    }
  }
}
