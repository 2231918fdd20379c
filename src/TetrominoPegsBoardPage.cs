using Android.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LogicGames2
{
    [Activity]
    public class TetrominoPegsBoardPage : BorderPathBaseBoardPage
    {
        private Android.Graphics.Color[] litsoContentBrushes = new Android.Graphics.Color[] { AllColoursHelper.Yellow,
                                                                                              AllColoursHelper.Cyan,
                                                                                              AllColoursHelper.Green,
                                                                                              AllColoursHelper.Red,
                                                                                              AllColoursHelper.Violet };

        private string[] litsoContentTiles = new string[] { "Images/TileContent/tetris_yellow.png",
                                                            "Images/TileContent/tetris_cyan.png",
                                                            "Images/TileContent/tetris_green.png",
                                                            "Images/TileContent/tetris_red.png",
                                                            "Images/TileContent/tetris_purple.png"};

        /// <summary>
        /// Seeding from the clock's ticks truncated to int gives a different sequence on each
        /// launch.
        /// </summary>
        private Random rnd = new Random((int)DateTime.Now.Ticks);

        private string peg = "Images/TileContent/wood vertical.jpg";

        public TetrominoPegsBoardPage() : base(GameType.TetrominoPegs)
        {
            allowBoardBorderTaps = false;

            UndoFired += TetrominoPegsBoardPage_UndoFired;
            // Undo and restart change border state without going through the tap handler, so the
            // shape colours are recomputed after each.
            RestartFired += TetrominoPegsPage_RestartFired;
        }

        protected override void OnPuzzleLoadCompleted()
        {
            base.OnPuzzleLoadCompleted();
            // Colours are filled after loading completes, because the regions come from the border
            // layout of tiles that already exist.
            FillTetrominoPegs();
        }


        #region Fired Events
        private void TetrominoPegsBoardPage_UndoFired(object sender, EventArgs e)
        {
            FillTetrominoPegs();
        }

        private void TetrominoPegsPage_RestartFired(object sender, EventArgs e)
        {
            FillTetrominoPegs();
        }
        #endregion

        protected override void SetupBoard()
        {
            // Setup initial state and solution string
            initialSetup = puzzleDetails[2];
            solutionString = puzzleDetails[3];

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
                    thisTile = CreateBoardTile(index);
                    AddTileToBoardGrid(thisTile, i, j);

                    index++;
                }
            }

            // Set the outside border tiles to the outside border
            DrawOuterBorder(false);

            // Draw existing Peg borders
            DrawPegsBorders();
            
           
        }

        /// <summary>
        /// Each peg is walled off from all its neighbours, so no region can grow through a peg
        /// tile.
        /// </summary>
        private void DrawPegsBorders()
        {
            for (int i = 0; i < tiles.Count; i++)
            {
                // If this tile has a peg, draw its borders on every side that is not on the board edge
                if (initialSetup[i] == '#')
                {
                    // If not in first Column, then draw left border
                    if (i % boardSize != 0)
                        ToggleSideBorder((BorderPathBoardTile)tiles[i],TileSide.Left);

                    // If not in last Column, then draw right border
                    if (i % boardSize != boardSize - 1)
                        ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Right);

                    // If not in first Row, then draw top border
                    if (i / boardSize != 0)
                        ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Top);

                    // If not in last Row, then draw bottom border
                    if (i / boardSize != boardSize - 1)
                        ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Bottom);
                }
            }
        }


        protected override BoardTile CreateBoardTile(int tileIndex)
        {
            // Create a new tile
            BorderPathBoardTile tile = new BorderPathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f);

            // Wire up tile click status triggered event handler to this board's method
            tile.RestoreBorderTriggered += tile_RestoreBorderTriggered;

            // Set all border paths to be Minimal
            tile.SetBorder(BorderPathBaseBoardPage.TileBorders.MinTileBorders);

            // Check initial state for peg content
            if (initialSetup[tileIndex] == '#')
            {
                tile.SetBackgroundItem(BoardTileContentType.Image, null, peg, ContentBrush.Normal, FillShape.Square, 1f, true);
            }
            else
            {
                // Wire up tile BorderTapped event handler to this board's thisBoardTile_BorderTapped method
                tile.BorderTapped += thisBoardTile_BorderTapped;
            }

            // Add tile into board's Tile List
            tiles.Add(tile);

            return tile;
        }

        protected bool thisBoardTile_BorderTapped(BorderPathBoardTile sender, BorderPathBaseBoardPage.TileSide tapPosition)
        {
            switch (tapPosition)
            {
                case TileSide.Left:
                case TileSide.Top:
                case TileSide.Right:
                case TileSide.Bottom:
                    BoardTile tileAcross = BoardHelper.GetTileAt(tiles, tapPosition, sender.Index);

                    // If the tile across contains a peg, then break out, else perform default
                    if ((tileAcross != null) && (initialSetup[tileAcross.Index] == '#'))
                        return false;
                    else
                        goto default;
                case TileSide.None:
                default:
                    // Default action
                    bool retValue = tile_BorderTapped(sender, tapPosition);

                    // Fill pegs according to border state
                    FillTetrominoPegs();

                    return retValue;
            }
        }

        protected override bool CheckSolution(bool highlightError)
        {
            // If solutionString is null, exit with a false
            if (String.IsNullOrEmpty(solutionString))
                return false;

            // Find all the Litso Regions and compare to the solution
            string thisBorderLayout = RegionHelper.GetBorderLayout(tiles.ToArray());
            // FindLitsoRegions gives one shape letter per tile, in the same row-major order as the
            // solution string.
            char[] currentSolution = RegionHelper.FindLitsoRegions(thisBorderLayout, boardSize, initialSetup);

            // Check for discrepancies
            for (int i = 0; i < boardSize * boardSize; i++)
            {
                // Peg tiles are marked '#' in the solution and are never compared; any other
                // mismatch fails the check at the first tile found.
                if ((solutionString[i] != '#') && (currentSolution[i] != solutionString[i]))
                {
                    // Highlight error if requested
                    if (highlightError)
                    {
                        Android.Graphics.Color tempBrush;

                        switch (solutionString[i])
                        {
                            case 'L':
                                tempBrush = litsoContentBrushes[0];
                                break;
                            case 'I':
                                tempBrush = litsoContentBrushes[1];
                                break;
                            case 'T':
                                tempBrush = litsoContentBrushes[2];
                                break;
                            case 'S':
                                tempBrush = litsoContentBrushes[3];
                                break;
                            case 'O':
                                tempBrush = litsoContentBrushes[4];
                                break;
                            // An unknown letter in the solution fails the check without
                            // highlighting anything.
                            default:
                                return false;
                        }


                        // The tile's image is cleared first so the blink shows the colour the
                        // solution expects there.
                        tiles[i].SetBackgroundItem(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f, true);
                        tiles[i].Blink(BlinkType.Background, tempBrush);
                    }

                    // The check stops at the first wrong tile, so at most one tile blinks per
                    // call.
                    return false;
                }
            }

            return true;
        }

        private void FillTetrominoPegs()
        {
            // Find all the Litso Regions 
            string thisBorderLayout = RegionHelper.GetBorderLayout(tiles.ToArray());
            char[] currentSolution = RegionHelper.FindLitsoRegions(thisBorderLayout, boardSize, initialSetup);

            // Set tile content [where not a peg, must set to empty too]
            for (int i = 0; i < currentSolution.Length; i++)
            {
                // Peg tiles keep their wood image, and every other tile is reset each pass so a
                // shape that breaks up loses its colour.
                if (initialSetup[i] != '#')
                {
                    switch (currentSolution[i])
                    {
                        case 'L':
                            tiles[i].SetBackgroundItem(BoardTileContentType.Image, null, litsoContentTiles[0], ContentBrush.Normal, FillShape.Square, 1f, true);
                            break;
                        case 'I':
                            tiles[i].SetBackgroundItem(BoardTileContentType.Image, null, litsoContentTiles[1], ContentBrush.Normal, FillShape.Square, 1f, true);
                            break;
                        case 'T':
                            tiles[i].SetBackgroundItem(BoardTileContentType.Image, null, litsoContentTiles[2], ContentBrush.Normal, FillShape.Square, 1f, true);
                            break;
                        case 'S':
                            tiles[i].SetBackgroundItem(BoardTileContentType.Image, null, litsoContentTiles[3], ContentBrush.Normal, FillShape.Square, 1f, true);
                            break;
                        case 'O':
                            tiles[i].SetBackgroundItem(BoardTileContentType.Image, null, litsoContentTiles[4], ContentBrush.Normal, FillShape.Square, 1f, true);
                            break;
                        // Tiles whose letter is not one of the five shapes, such as those in
                        // incomplete regions, are cleared.
                        default:
                            tiles[i].SetBackgroundItem(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f, true);
                            break;
                    }                    
                }
            }
        }
    }
}
