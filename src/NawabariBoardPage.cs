/*
 * Builds a Nawabari board as a square grid of border-path tiles. The starting clues come from
 * puzzle details entry 2 and the solution from entry 3. SetupBoard sizes the tiles to fill the bar
 * width, creates them in row-major order through CreateBoardTile, and draws the outer border once
 * all of them are placed. Each tile passes border taps and border restore events to handlers on
 * the base page.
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
    public class NawabariBoardPage : BorderPathBaseBoardPage
    {

        /// <summary>
        /// The second base argument is null here, where most other pages pass a string of symbols.
        /// Taps on the board's own edge are switched off.
        /// </summary>
        public NawabariBoardPage() : base(GameType.Nawabari, null)
        {
            allowBoardBorderTaps = false;
        }
        protected override void SetupBoard()
        {
            initialSetup = puzzleDetails[2];
            solutionString = puzzleDetails[3];

            // The width is split evenly with no extra clue row or column, so a 300-unit bar with
            // boardSize 10 gives 30-unit tiles.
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
                    // Tiles are numbered in row-major order, so the tile at (row, column) gets
                    // index row * boardSize + column, matching its character in initialSetup.
                    tileNo++;
                }
            }

            DrawOuterBorder(true);

        }

        protected override BoardTile CreateBoardTile(int tileIndex)
        {
            BorderPathBoardTile boardTile = new BorderPathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f);
            boardTile.BorderTapped += tile_BorderTapped;
            boardTile.RestoreBorderTriggered += tile_RestoreBorderTriggered;

            // Every tile starts with the minimum borders, and border taps change them from there.
            boardTile.SetBorder(TileBorders.MinTileBorders);

            // A '.' means no clue; any other character is shown as fixed text behind the tile.
            if (initialSetup[tileIndex] != '.')
            {
                boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, initialSetup[tileIndex].ToString(), null, ContentBrush.Subtle, FillShape.Square, 1, true);
            }

            tiles.Add(boardTile);

            return boardTile;

        }
    }
}
