using Android.App;
using System.Collections.Generic;

namespace LogicGames2
{
    [Activity]
    public class TatamibariBoardPage : BorderPathBaseBoardPage
    {
        private string plusImage = "Images/128/navigate_plus_red.png";

        /// <summary>
        /// Board border taps are turned off so only tile borders inside the grid can be toggled.
        /// </summary>
        public TatamibariBoardPage() : base(GameType.Tatamibari)
        {
            allowBoardBorderTaps = false;
        }

        protected override void SetupBoard()
        {
            // Setup initial state and solution string
            initialSetup = puzzleDetails[2];
            // The clue string is read one character per tile in row-major order, so it must hold
            // at least boardSize * boardSize characters or CreateBoardTile will index past its
            // end.
            solutionString = puzzleDetails[3];

            // Setup Tile and Board Borders Layout
            tileWidth = ((float)MiddleBarView.Frame.Width / boardSize);
            SetupBoardGrid(boardSize, 0);

            // Set up Tile Height, Width, and Rows/Columns
            int index = 0;
            BoardTile thisTile = null;
            for(int i = 0; i < boardSize; i++)
            {
                for (int j = 0; j < boardSize; j++)
                {
                    // Tiles are created and appended in row-major order, so a tile's index equals
                    // its position in the tiles list and i * boardSize + j.
                    thisTile = CreateBoardTile(index);
                    AddTileToBoardGrid(thisTile, i, j);
                    index ++;
                }
            }
        }

        protected override BoardTile CreateBoardTile(int tileIndex)
        {
            // Create a new tile
            BorderPathBoardTile tile = new BorderPathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f);

            // Wire up tile BorderTapped event handler to this board's tile_BorderTapped method
            tile.BorderTapped += tile_BorderTapped;

            // Wire up tile click status triggered event handler to this board's method
            tile.RestoreBorderTriggered += tile_RestoreBorderTriggered;

            // Set all border paths to be Minimal
            tile.SetBorder(BorderPathBaseBoardPage.TileBorders.MinTileBorders);

            // Check initial state for content
            if (initialSetup[tileIndex] != '.')
            {
                // Any character other than '.', '-', '|' or '+' leaves the tile with no clue image
                // and raises no error.
                switch (initialSetup[tileIndex])
                {
                    case '-':
                        tile.SetBackgroundItem(BoardTileContentType.Image, null, "Images/TileContent/navigate_minus.png", ContentBrush.Subtle, FillShape.Square, 1, true);
                        break;
                    case '|':
                        tile.SetBackgroundItem(BoardTileContentType.Image, null, "Images/TileContent/navigate_pipe.png", ContentBrush.Subtle, FillShape.Square, 1, true);
                        break;
                    case '+':
                        tile.SetBackgroundItem(BoardTileContentType.Image, null, plusImage, ContentBrush.Subtle, FillShape.Square, 1, true);
                        break;
                }
            }

            // Add tile into board's Tile List
            tiles.Add(tile);

            return tile;
        }
    }
}
