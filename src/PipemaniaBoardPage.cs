/*
 * Builds a Pipemania board as a square grid. Tiles marked '.' cycle through an empty state, seven
 * pipe images and a note; every other tile shows a fixed pipe. pipeTileTypes and pipeImages are
 * parallel arrays: a puzzle character at position n in one selects the image at position n in the
 * other. CheckSolution compares each player tile's content index with the position of the solution
 * character. HighlightError sets a wrong tile to the right image and records the before and after
 * states.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Preferences;
using Android.Graphics;
using Android.Util;
using Android.Graphics.Drawables;

namespace LogicGames2
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PipemaniaBoardPage : BaseBoardPage
    {
        /// <summary>
        /// Must keep the same order and length as pipeTileTypes, because a position found in one
        /// array is used to index the other.
        /// </summary>
        private string[] pipeImages = { "pipe_1.png", "pipe_2.png", "pipe_3.png", "pipe_4.png", "pipe_horizontal.png", "pipe_vertical.png", "pipe_cross.png" };
        private char[] pipeTileTypes = { '1', '2', '3', '4', '-', '|', '+' };

        public PipemaniaBoardPage() : base(GameType.Pipemania, " •┌┐└┘│─+?")
        {
        }

        protected override void SetupBoard()
        {
            initialSetup = puzzleDetails[2];
            solutionString = puzzleDetails[3];

            // Each tile is 0.1 narrower than an even share of the bar width.
            tileWidth = MiddleBarView.Frame.Width / boardSize - 0.1f;

            SetupBoardGrid(boardSize, 0);

            int tileNo = 0;

            BoardTile tile = null;

            for (int row = 0; row < boardSize; row++)
            {
                for (int column = 0; column < boardSize; column++)
                {
                    tile = CreateBoardTile(tileNo);
                    AddTileToBoardGrid(tile, row, column);
                    tileNo++;
                }
            }

        }

        protected override BoardTile CreateBoardTile(int tileIndex)
        {

            BoardTile boardTile = new BoardTile(this, tileWidth, tileIndex);

            char tileValue = initialSetup[tileIndex];
            if (tileValue == '.')
            {

                // Empty comes first at content index 0, so pipe n of pipeTileTypes sits at content
                // index n + 1. For example, '-' at position 4 becomes content index 5.
                boardTile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1);

                foreach (string s in pipeImages)
                {
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, "Images/TileContent/" + s, ContentBrush.Normal, FillShape.Square, 0.8f);
                }

                boardTile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1);
                boardTile.Tapped += tile_Tapped;
                boardTile.Held += tile_Held;

            }
            else
            {
                // Every setup character other than '.' is expected to be one of pipeTileTypes.
                int index = Array.IndexOf(pipeTileTypes, tileValue);
                boardTile.AddPossibleContent(BoardTileContentType.Image, null, "Images/TileContent/" + pipeImages[index], ContentBrush.Normal, FillShape.Square, 0.8f);
                // The single pipe is selected at once, and no tap handlers are attached, so given
                // pipes stay fixed.
                boardTile.CycleContent();
                boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle, FillShape.Square, 1, true);
                boardTile.BackgroundTextAsNotation = true;

            }

            tiles.Add(boardTile);
            return boardTile;

        }

        protected override bool CheckSolution(bool highlightError)
        {

            for (int i = 0; i < boardSize * boardSize; i++)
            {

                BoardTile tile = tiles[i];

                // Given tiles are skipped. A player tile passes only when it shows an image at the
                // index the solution expects.
                if (initialSetup[i] == '.')
                {

                    if (tile.CurrentContentType == BoardTileContentType.Image)
                    {
                        int correctIndex = Array.IndexOf(pipeTileTypes, solutionString[i]);
                        // For example, a solution character '+' is at position 6, so the tile
                        // needs ContentIndex 7.
                        if (tile.ContentIndex != correctIndex + 1)
                        {
                            if (highlightError)
                            {
                                HighlightError(tile);
                            }
                            return false;
                        }

                    }
                    else
                    {
                        // Empty or note tiles fail, because every player tile must hold a pipe.
                        if (highlightError)
                        {
                            HighlightError(tile);
                        }
                        return false;
                    }

                }

            }
            return true;

        }

        protected override void HighlightError(BoardTile tile)
        {

            TileStatus tileStatusChange;
            // The state is captured before ContentIndex changes, then passed along with the tile
            // to build the change stored in puzzleStatus.
            TileStatus lastStatus = new TileStatus(tile);

            // Uses the same +1 offset as CheckSolution, which skips the empty entry at index 0.
            int correctIndex = Array.IndexOf(pipeTileTypes, solutionString[tile.Index]) + 1;
            tile.ContentIndex = correctIndex;

            tileStatusChange = new TileStatus(tile, lastStatus);
            puzzleStatus.Add(tileStatusChange);

            tile.Blink(BlinkType.Opacity);

        }



    }
}
