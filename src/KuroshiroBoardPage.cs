/*
 * Builds the Kuroshiro board as a square grid of line-path tiles, with black and white circle
 * clues drawn as fixed backgrounds. SetupBoard reads the layout and solution strings, sizes tiles
 * to the middle bar, and creates and places each tile in row-major order. Tile taps go to the
 * border and restore handlers inherited from the base page, and no solution check is overridden
 * here.
 */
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
  public class KuroshiroBoardPage : LinePathBaseBoardPage
  {
    public KuroshiroBoardPage() : base(GameType.Kuroshiro, " •┌┐└┘│─├┬┤┴?") { }

    protected override void SetupBoard()
    {
      initialSetup = puzzleDetails[2];
      solutionString = puzzleDetails[3];

      tileWidth = (float)MiddleBarView.Frame.Width / boardSize;

      SetupBoardGrid(boardSize, 0);

      int index = 0;
      BoardTile tile = null;

      // Tiles are created row by row, so index equals row * boardSize + col; with boardSize 10,
      // row 2, col 3 gives index 23. CreateBoardTile reads initialSetup at that index and appends
      // to tiles, so the list order matches the layout string.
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
      var tile = new LinePathBoardTile(this, tileWidth, tileIndex,
                                   ContentBrush.Accent,
                                   0.6f, 14f);
      tile.BorderTapped += tile_BorderTapped;
      tile.RestoreStatusTriggered += tile_RestoreStatusTriggered;
      tile.SetBorder(TileBorders.MinTileBorders);
      // 'B' clues get a filled circle and 'W' clues an empty circle. Any other character leaves
      // the tile with only its minimum borders.
      if (initialSetup[tileIndex] == 'B')
        tile.SetBackgroundItem(BoardTileContentType.FullSure, null, null, ContentBrush.Subtle, FillShape.Circle, 1f, true);
      if (initialSetup[tileIndex] == 'W')
        tile.SetBackgroundItem(BoardTileContentType.FullSure, null, null, ContentBrush.Subtle, FillShape.EmptyCircle, 1f, true);

      tiles.Add(tile);

      return tile;
    }
  }
}
