using Android.App;
using System.Collections.Generic;

namespace LogicGames2
{
    [Activity]
    public class TraceNumbersBoardPage : LinePathBaseBoardPage
    {
        /// <summary>
        /// This string is the set of line-path glyphs passed to the base class; a glyph's position
        /// in it must match what the base class expects.
        /// </summary>
        public TraceNumbersBoardPage() : base(GameType.TraceNumbers, " •┌┐└┘│─├┬┤┴?")
        {
        }

        protected override void SetupBoard()
        {
            // Setup initial state and solution string
            initialSetup = puzzleDetails[2];
            solutionString = puzzleDetails[3];

            // Check for no board fill rule
            if ((puzzleDetails.Length == 5) && (puzzleDetails[4] == "NO"))
                SetInfoPanelImages("Images/information.png", 1, "• No Board Fill Rule •");

            // Setup Tile and Board Borders Layout
            tileWidth = ((float)MiddleBarView.Frame.Width / boardSize);
            SetupBoardGrid(boardSize, 0);

            // Set up Tile Height, Width, and Rows/Columns
            int index = 0;
            BoardTile thisTile = null;
            for (int i = 0; i < boardSize; i++)
            {
                for (int j = 0; j < boardSize; j++)
                {
                    // Tiles are created in row-major order so that tileIndex lines up with the
                    // characters of initialSetup.
                    thisTile = CreateBoardTile(index);
                    AddTileToBoardGrid(thisTile, i, j);

                    index++;
                }
            }
        }

        protected override BoardTile CreateBoardTile(int tileIndex)
        {
            // Create a new tile
            LinePathBoardTile tile = new LinePathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f, fontSize: 14);

            // Wire up tile BorderTapped event handler to this board's tile_BorderTapped method
            tile.BorderTapped += tile_BorderTapped;

            // Wire up tile click status triggered event handler to this board's method
            tile.RestoreStatusTriggered += tile_RestoreStatusTriggered;

            // Set all border paths to be Minimal
            tile.SetBorder(BorderPathBaseBoardPage.TileBorders.MinTileBorders);

            // Check initial state for content
            if (initialSetup[tileIndex] != '.')
            {
                // Set as text fixed using the custom ESA parser
                int parseResult = ParseCharEsa(initialSetup[tileIndex], 'Z');

                tile.SetBackgroundItem(BoardTileContentType.TextFixed, parseResult.ToString(), null, ContentBrush.Subtle, FillShape.Square, 1f, true);
            }

            // Add tile into board's Tile List
            tiles.Add(tile);

            return tile;
        }
    }
}
