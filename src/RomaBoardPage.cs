/*
 * Builds a Roma board: a square grid with a border layout drawn over it. Given tiles show a fixed
 * goal image or arrow; the rest cycle through empty, four arrows and a note. Puzzle details give
 * the starting layout (entry 2), the border layout (entry 3) and the solution (entry 4). The four
 * arrow fields are shared by given and player tiles, so the same direction always uses the same
 * image. CheckSolution maps each solution arrow to a fixed content index, and HighlightError uses
 * the same mapping to correct a tile and record the change.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace LogicGames2
{
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class RomaBoardPage : BaseBoardPage
    {

        /// <summary>
        /// Instance field initialisers run when the page is constructed, so all four arrow images
        /// are ready before SetupBoard creates any tile.
        /// </summary>
        private string leftArrow = ImageHelper.GetArrow(Direction.Left, ImageHelper.ArrowColour.BlackAndWhite);
        private string rightArrow = ImageHelper.GetArrow(Direction.Right, ImageHelper.ArrowColour.BlackAndWhite);
        private string downArrow = ImageHelper.GetArrow(Direction.Down, ImageHelper.ArrowColour.BlackAndWhite);
        private string upArrow = ImageHelper.GetArrow(Direction.Up, ImageHelper.ArrowColour.BlackAndWhite);

        /// <summary>
        /// Filled from puzzle details in SetupBoard and passed to BorderUp there.
        /// </summary>
        private string bordersLayout = "";

        /// <summary>
        /// The symbols string lists the four arrows, so notes can use the same directions as the
        /// tiles.
        /// </summary>
        public RomaBoardPage() : base(GameType.Roma, " ←→↑↓?")
        {
        }

        protected override void SetupBoard()
        {

            initialSetup = puzzleDetails[2];
            bordersLayout = puzzleDetails[3];
            solutionString = puzzleDetails[4];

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
                    tileNo++;
                }
            }

            // Runs only after every tile has been placed in the grid.
            BorderUp(bordersLayout, 5, 1, 0);

        }

        protected override BoardTile CreateBoardTile(int tileIndex)
        {

            BoardTile boardTile = new BoardTile(this, tileWidth, tileIndex);

            // 'O' and the four arrow characters make fixed tiles: one content is selected at once,
            // a dot is shown behind it as notation, and no tap handlers are attached. Any other
            // character makes a player tile.
            switch (initialSetup[tileIndex])
            {
                case 'O':
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, "Images/TileContent/rome.png", ContentBrush.Normal, FillShape.Square, 1);
                    boardTile.CycleContent();
                    boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle, FillShape.Square, 1, true);
                    boardTile.BackgroundTextAsNotation = true;
                    break;
                case '<':
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, leftArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.CycleContent();
                    boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle, FillShape.Square, 1, true);
                    boardTile.BackgroundTextAsNotation = true;
                    break;
                case '>':
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, rightArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.CycleContent();
                    boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle, FillShape.Square, 1, true);
                    boardTile.BackgroundTextAsNotation = true;
                    break;
                case '^':
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, upArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.CycleContent();
                    boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle, FillShape.Square, 1, true);
                    boardTile.BackgroundTextAsNotation = true;
                    break;
                case 'v':
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, downArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.CycleContent();
                    boardTile.SetBackgroundItem(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle, FillShape.Square, 1, true);
                    boardTile.BackgroundTextAsNotation = true;
                    break;
                default:
                    // The order fixes the content indices: empty 0, left 1, right 2, up 3, down 4,
                    // note 5. CheckSolution and HighlightError both rely on these numbers, so
                    // reordering these lines would break them.
                    boardTile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1);
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, leftArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, rightArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, upArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.AddPossibleContent(BoardTileContentType.Image, null, downArrow, ContentBrush.Subtle, FillShape.EmptyCircle, 1);
                    boardTile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1);

                    // Only player tiles get Tapped and Held handlers.
                    boardTile.Tapped += tile_Tapped;
                    boardTile.Held += tile_Held;
                    break;
            }

            tiles.Add(boardTile);

            return boardTile;

        }

        protected override bool CheckSolution(bool highlightError)
        {

            // An empty solution string counts as unsolved, so the loop below never indexes into
            // it.
            if (solutionString.Length == 0)
            {
                return false;
            }

            for (int i = 0; i < boardSize * boardSize; i++)
            {
                // Given tiles are skipped. A solution character that is not one of the four arrows
                // accepts whatever the tile shows.
                if (initialSetup[i] == '.')
                {

                    BoardTile tile = tiles[i];
                    switch (solutionString[i])
                    {
                        case '<':
                            // For example, a solution of '<' needs content index 1, the left
                            // arrow. An empty tile (0), a note (5) or any other arrow fails, and
                            // the check stops at the first wrong tile.
                            if (tile.ContentIndex != 1)
                            {
                                if (highlightError)
                                {
                                    HighlightError(tile);
                                }
                                return false;
                            }
                            break;
                        case '>':
                            if (tile.ContentIndex != 2)
                            {
                                if (highlightError)
                                {
                                    HighlightError(tile);
                                }
                                return false;
                            }
                            break;
                        case '^':
                            if (tile.ContentIndex != 3)
                            {
                                if (highlightError)
                                {
                                    HighlightError(tile);
                                }
                                return false;
                            }
                            break;
                        case 'v':
                            if (tile.ContentIndex != 4)
                            {
                                if (highlightError)
                                {
                                    HighlightError(tile);
                                }
                                return false;
                            }
                            break;
                        default:
                            break;

                    }

                }

            }
            return true;

        }

        protected override void HighlightError(BoardTile tile)
        {
            TileStatus tileStatusChange;
            // Uses the same character-to-index mapping as CheckSolution. A solution character that
            // is not an arrow returns early, so nothing is recorded and the tile does not blink.
            switch (solutionString[tile.Index])
            {
                case '<':
                    tileStatusChange = tile.ChangeContent(1);
                    break;
                case '>':
                    tileStatusChange = tile.ChangeContent(2);
                    break;
                case '^':
                    tileStatusChange = tile.ChangeContent(3);
                    break;
                case 'v':
                    tileStatusChange = tile.ChangeContent(4);
                    break;
                default:
                    return;
            }
            // Stores the TileStatus returned by ChangeContent, so the correction is kept with the
            // other tile changes.
            puzzleStatus.Add(tileStatusChange);

            tile.Blink(BlinkType.Opacity);
        }



    }
}
