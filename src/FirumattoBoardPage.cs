/*
 * Sets up a board the player divides by marking tile borders. Every cell is a border-path tile
 * with normal borders, whose taps and restores go to the shared handlers. A cell that is not '.'
 * shows its character as faint background text. Tiles are created row by row, so their indexes
 * match the layout and solution strings.
 */
using Android.App;
using Android.Content.PM;
using Plugin.InAppBilling;

namespace LogicGames2
{
	[Activity]
	public class FirumattoBoardPage : BorderPathBaseBoardPage
	{
		public FirumattoBoardPage() : base(GameType.Firumatto)
		{
			allowBoardBorderTaps = false;
		}

		protected override void SetupBoard()
		{
			initialSetup = puzzleDetails[2];
			solutionString = puzzleDetails[3];

			// Unlike the fill boards, no gap is taken off the width here, so border tiles sit edge
			// to edge.
			tileWidth = ((float)MiddleBarView.Frame.Width / boardSize) - 0f;
			SetupBoardGrid(boardSize, 0);

			int tileIndex = 0;
			BoardTile boardTile = null;

			for (int row = 0; row < boardSize; row++)
			{
				for (int col = 0; col < boardSize; col++)
				{
					boardTile = CreateBoardTile(tileIndex);
					AddTileToBoardGrid(boardTile, row, col);
					tileIndex++;
				}
			}
		}

		protected override BoardTile CreateBoardTile(int tileIndex)
		{
			BorderPathBoardTile tile = new BorderPathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f);
			tile.BorderTapped += tile_BorderTapped;
			tile.RestoreBorderTriggered += tile_RestoreBorderTriggered;
			tile.SetBorder(TileBorders.NormalTileBorders);

			// Only clue cells get text; '.' cells stay blank.
			if (initialSetup[tileIndex] != '.')
			{
				tile.SetBackgroundItem(BoardTileContentType.TextFixed, initialSetup[tileIndex].ToString(), null, ContentBrush.Subtle);
			}


			tiles.Add(tile);

			return tile;
		}
	}
}
