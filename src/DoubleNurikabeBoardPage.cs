/*
 * Sets up a two-colour fill board whose open cells the player marks as soil or meadow. Open '.'
 * tiles cycle through undefined, soil, meadow and a note. Clue tiles show a soil or meadow
 * background with a dot and take no taps. CheckSolution looks only at open tiles and maps the
 * content index back to the solution's 'B' and 'W' letters. HighlightError writes the correct
 * colour into the tile and records the change.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace LogicGames2
{
	[Activity]
	public class DoubleNurikabeBoardPage : BaseBoardPage
	{
		private string background1 = ImageHelper.soil;

		public DoubleNurikabeBoardPage() : base(GameType.DoubleNurikabe, " OX?")
		{
		}


		protected override void SetupBoard()
		{
			initialSetup = puzzleDetails[2];
			solutionString = puzzleDetails[3];

			tileWidth = ((float)MiddleBarView.Frame.Width / boardSize) - 0.1f;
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
			BoardTile boardTile = new BoardTile(this, tileWidth, tileIndex);
			var content = initialSetup[tileIndex];

			// The order of these contents sets ContentIndex: 0 is undefined, 1 is soil, 2 is
			// meadow and 3 is the note.
			if (content == '.') // open box
			{
				boardTile.AddPossibleContent(BoardTileContentType.EmptyUndefined);
				boardTile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.soil);
				boardTile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.meadow);
				
				boardTile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent);

				boardTile.Tapped += tile_Tapped;
				boardTile.Held += tile_Held;
				
			}
			else // Initial clue tile
			{
				boardTile.AddPossibleContent(BoardTileContentType.EmptyUndefined);

				// A character other than 'B' or 'W' gets no coloured background but still gets the
				// dot.
				if (content == 'B')
				{
					boardTile.SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.soil, ContentBrush.Normal, FillShape.Square, 0.8f);
				}
				else
				if (content == 'W')
				{
					boardTile.SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.meadow, ContentBrush.Normal, FillShape.Square, 0.8f);
				}

				boardTile.SetBackgroundItem2(BoardTileContentType.TextFixed, "●", null, ContentBrush.Subtle);								

				boardTile.BackgroundTextAsNotation = true;
			}

			tiles.Add(boardTile);

			return boardTile;
		}

		protected override bool CheckSolution(bool highlightError)
		{
			for (int i = 0; i < boardSize * boardSize; i++)
			{
				// Clue tiles are skipped because their content is fixed.
				if (initialSetup[i] == '.')
				{
					BoardTile tile = tiles[i];

					if (tile.CurrentContentType == BoardTileContentType.Image)
					{
						// Index 1 must face 'B' and index 2 must face 'W'. For example, a tile
						// showing meadow where the solution has 'B' fails.
						if ((tile.ContentIndex == 1 && solutionString[i] != 'B') || (tile.ContentIndex == 2 && solutionString[i] != 'W'))
						{
							if (highlightError) HighlightError(tile);
							return false;
						}
					}
					else
					{						
						if (highlightError) HighlightError(tile);
						return false;
					}
				}
			}

			return true;
		}

		protected override void HighlightError(BoardTile tile)
		{			
			// The state is captured before the change, so the status recorded below holds both the
			// before and the after state.
			var tileStatus0 = new TileStatus(tile);

			// Any solution character other than 'B' shows meadow.
			tile.ContentIndex = (solutionString[tile.Index] == 'B') ? 1 : 2;

			var tileStatus = new TileStatus(tile, tileStatus0);
			puzzleStatus.Add(tileStatus);

			tile.Blink(BlinkType.Opacity);
		}
	}
}
