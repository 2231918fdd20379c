/*
 * Builds a Purenrupu board as a square grid of line-path tiles. The starting layout comes from
 * puzzle details entry 2 and the solution from entry 3. Tiles are created in row-major order, and
 * each passes border taps and status restore events to handlers on the base page. Tiles marked '#'
 * in the layout get a filled background square.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Android.Util;
using Android.Preferences;

namespace LogicGames2
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PurenrupuBoardPage : LinePathBaseBoardPage
    {

        public PurenrupuBoardPage() : base(GameType.Purenrupu)
        {

        }

        protected override void SetupBoard()
        {

            initialSetup = puzzleDetails[2];
            solutionString = puzzleDetails[3];

            // The bar width is split evenly across boardSize tiles, with no clue row or column.
            tileWidth = MiddleBarView.Frame.Width / boardSize;

            SetupBoardGrid(boardSize, 0);

            int tileNo = 0;

            BoardTile tile = null;

            for (int row = 0; row < boardSize; row++)
            {
                for (int column = 0; column < boardSize; column++)
                {
                    tile = CreateBoardTile(tileNo);
                    AddTileToBoardGrid(tile, row, column);
                    // Indices run in row-major order, so tiles[i] matches initialSetup[i].
                    tileNo++;
                }
            }

        }

        protected override BoardTile CreateBoardTile(int tileIndex)
        {
            LinePathBoardTile boardTile = new LinePathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.8f, 14);
            boardTile.BorderTapped += tile_BorderTapped;
            boardTile.RestoreStatusTriggered += tile_RestoreStatusTriggered;

            // Every tile starts with the minimum borders before any path is drawn.
            boardTile.SetBorder(TileBorders.MinTileBorders);

            // Only '#' places a filled square behind the tile; every other character leaves it
            // plain.
            if (initialSetup[tileIndex] == '#')
            {
                boardTile.SetBackgroundItem(BoardTileContentType.FullSure, null, null, ContentBrush.Subtle, FillShape.Square, 1, true);
            }

            tiles.Add(boardTile);

            return boardTile;

        }
    }

}
