/*
 * Builds a Number Cross board: a boardSize by boardSize play area, plus an extra row below and
 * column to the right that hold fixed clue values. Puzzle details give the clue list (entry 2),
 * the starting digits (entry 3) and the solution (entry 4). Each play tile holds an empty state, a
 * circle, a filled square and a note. CheckSolution compares the player's shapes with '#' and '.'
 * in the solution. HighlightError turns a wrong tile into the shape the solution needs and records
 * that change in puzzleStatus.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using Android.Util;
using Android.Preferences;
using Android.Graphics.Drawables;

namespace LogicGames2
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class NumberCrossBoardPage : BaseBoardPage
    {
        public NumberCrossBoardPage() : base(GameType.NumberCross, " O█?")
        {

        }

        protected override void SetupBoard()
        {
            string outerValuesString = puzzleDetails[2];
            // Both '|' and '-' count as separators. The first boardSize entries fill the bottom
            // row and the next boardSize fill the right column, so at least 2 * boardSize entries
            // are needed. For example, "1-2|3-4" with boardSize 2 puts 1 and 2 below the board and
            // 3 and 4 to its right.
            string[] outerValues = outerValuesString.Split('|','-');

            initialSetup = puzzleDetails[3];
            solutionString = puzzleDetails[4];

            string availNoteChars = " ";
            // Note digits run from 1 to boardSize - 2, so boardSize 6 gives the set " 1234O█?".
            for (int i = 0; i < boardSize - 2; i++)
            {
                availNoteChars += (i + 1).ToString();
            }
            availNoteChars += "O█?";
            noteInputPanel.AvailableNoteChars = availNoteChars;

            int boardSizeWithOuter = boardSize + 1;

            // The space is shared by boardSize + 1 columns, and 0.1 is taken off each tile. For
            // example, a 350-unit bar with boardSize 6 gives 350 / 7 - 0.1 = 49.9.
            tileWidth = MiddleBarView.Frame.Width / boardSizeWithOuter - 0.1f;

            SetupBoardGrid(boardSizeWithOuter, 0);

            int tileNo = 0;
            int outerBoardValueIndex = 0;
            BoardTile tile = null;
            for (int i = 0; i < boardSizeWithOuter - 1; i++)
            {
                // Clue tiles are never added to tiles and all reuse index 0, since tileNo is not
                // advanced here. Play tiles therefore still number from 0 and line up with
                // initialSetup and solutionString.
                tile = CreateOuterBoardTile(tileNo, outerValues[outerBoardValueIndex]);
                // Bottom clue row, covering columns 0 to boardSize - 1.
                AddTileToBoardGrid(tile, boardSizeWithOuter - 1, i);
                outerBoardValueIndex++;
            }

            for (int i = 0; i < boardSizeWithOuter - 1; i++)
            {
                tile = CreateOuterBoardTile(tileNo, outerValues[outerBoardValueIndex]);
                // Right clue column, covering rows 0 to boardSize - 1.
                AddTileToBoardGrid(tile, i, boardSizeWithOuter - 1);
                outerBoardValueIndex++;
            }


            for (int row = 0; row < boardSizeWithOuter - 1; row++)
            {
                for (int column = 0; column < boardSizeWithOuter - 1; column++)
                {
                    tile = CreateBoardTile(tileNo);
                    AddTileToBoardGrid(tile, row, column);
                    tileNo++;
                }
            }

        }

        private BoardTile CreateOuterBoardTile(int tileIndex, string outerBoardFixedValue)
        {

            BoardTile boardTile = new BoardTile(this, tileWidth, tileIndex);
            // The clue has a single content that CycleContent selects at once. No Tapped or Held
            // handler is attached, so the player cannot change it.
            boardTile.AddPossibleContent(BoardTileContentType.TextFixed, outerBoardFixedValue, null, ContentBrush.Subtle, FillShape.Square, 1);
            boardTile.CycleContent();
            boardTile.SetBorder(TileBorders.NoTileBorders);
            boardTile.FadeIn();

            return boardTile;

        }
        protected override BoardTile CreateBoardTile(int tileIndex)
        {
            BoardTile boardTile = new BoardTile(this, tileWidth, tileIndex);

            // The order of these entries gives their content indices: empty, circle, filled
            // square, then note.
            boardTile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1);
            boardTile.AddPossibleContent(BoardTileContentType.FullSure, null, null, ContentBrush.Subtle, FillShape.EmptyCircle, 0.5f);
            boardTile.AddPossibleContent(BoardTileContentType.FullSure, null, null, ContentBrush.Subtle, FillShape.Square, 0.5f);
            // Every play tile gets its starting character as fixed background text, whatever that
            // character is.
            boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, initialSetup[tileIndex].ToString(), null, ContentBrush.Normal, FillShape.Square, 1, true);
            boardTile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1);

            boardTile.Tapped += tile_Tapped;
            boardTile.Held += tile_Held;

            tiles.Add(boardTile);

            return boardTile;

        }

        /// <summary>
        /// Only a filled square must match '#'; a circle, a note or an empty tile must match '.'.
        /// </summary>
        protected override bool CheckSolution(bool highlightError)
        {

            // The play tiles are the only entries in tiles, so this loop covers all of them.
            for (int i = 0; i < boardSize * boardSize; i++)
            {

                BoardTile tile = tiles[i];
                // For example, a filled square where the solution has '.' fails here. A circle
                // where the solution has '#' fails in the next branch.
                if (tile.CurrentContentType == BoardTileContentType.FullSure && tile.GetCurrentFullShape() == FillShape.Square && solutionString[i] != '#')
                {
                    if (highlightError)
                    {
                        HighlightError(tile);
                    }
                    return false;
                }
                else if ((tile.CurrentContentType == BoardTileContentType.FullSure && tile.GetCurrentFullShape() == FillShape.EmptyCircle) || tile.CurrentContentType == BoardTileContentType.EmptyUndefined || tile.CurrentContentType == BoardTileContentType.Note)
                {
                    if (solutionString[i] != '.')
                    {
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

        /// <summary>
        /// SelectFullShape returns a TileStatus, which is stored in puzzleStatus before the tile
        /// blinks.
        /// </summary>
        protected override void HighlightError(BoardTile tile)
        {

            TileStatus tileStatus;
            if (solutionString[tile.Index] == '#')
            {
                tileStatus = tile.SelectFullShape(FillShape.Square);
            }
            else
            {
                tileStatus = tile.SelectFullShape(FillShape.EmptyCircle);
            }
            puzzleStatus.Add(tileStatus);

            tile.Blink(BlinkType.Opacity);
        }


    }

}
