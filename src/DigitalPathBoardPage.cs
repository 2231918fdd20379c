/*
 * Builds a number-filling board from puzzleDetails and checks the player's answer against a
 * solution string. SetupBoard reads the starting layout, border layout and solution, then creates
 * one tile per cell in row-major order, so tile indexes line up with both strings. Open cells
 * ('.') can be cycled by the player, while other cells show their clue digit and cannot be
 * changed. CheckSolution walks the tiles in order and stops at the first mismatch. When asked to
 * highlight, HighlightError sets that tile to its correct content, records the change in
 * puzzleStatus and blinks it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Plugin.InAppBilling;
using System;
using System.Linq;
using System.Text;
using System.Timers;

namespace LogicGames2
{
	[Activity]
	public class DigitalPathBoardPage : BaseBoardPage
	{
		private string bordersLayout = "";

		public DigitalPathBoardPage() : base(GameType.DigitalPath, " •123456789?")
		{
			
		}

		protected override void SetupBoard()
		{
			initialSetup = puzzleDetails[2];
			bordersLayout = puzzleDetails[3];
			solutionString = puzzleDetails[4]; 

			// The note characters depend on board size: for boardSize 5 this builds " •12345?",
			// replacing the nine-digit set passed to the base constructor.
			var sb = new StringBuilder(" •");
			for (int i = 0; i < boardSize; i++)
			{
				sb.Append((i + 1).ToString());
			}

			sb.Append("?");

			noteInputPanel.AvailableNoteChars = sb.ToString();

			// Each tile is the board width divided by the number of columns, less 0.1 so rounding
			// cannot overflow the row.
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

			this.BorderUp(bordersLayout, 5f, 1f);
		}

		protected override BoardTile CreateBoardTile(int tileIndex)
		{
			BoardTile boardTile = new BoardTile(this, tileWidth, tileIndex);
			
			// An open cell offers undefined, sure-empty, the digits 1 to boardSize and a note, and
			// it is the only kind of tile wired to tap and hold.
			if (initialSetup[tileIndex] == '.')
			{
				boardTile.AddPossibleContent(BoardTileContentType.EmptyUndefined);
				boardTile.AddPossibleContent(BoardTileContentType.EmptySure);

				for (int i = 0; i < boardSize; i++)
				{
					boardTile.AddPossibleContent(BoardTileContentType.TextFixed, (i + 1).ToString(), null, ContentBrush.Normal);
				}

				boardTile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent);

				boardTile.Tapped += tile_Tapped;
				boardTile.Held += tile_Held;

				tiles.Add(boardTile);
			}
			else
			{
				// A clue tile gets a single fixed digit and no tap handlers, so the player cannot
				// change it.
				var i = ParseCharEsa(initialSetup[tileIndex], 'Z');

				boardTile.AddPossibleContent(BoardTileContentType.TextFixed, i.ToString(), null, ContentBrush.Subtle);

				// Cycling once moves the tile onto its only content, so the clue shows from the
				// start.
				boardTile.CycleContent();

				tiles.Add(boardTile);
			}

			return boardTile;
		}

		protected override bool CheckSolution(bool highlightError)
		{
			string valueString;
			char value;

			for (int i = 0; i < boardSize * boardSize; i++)
			{
				var tile = tiles[i];

				// Either empty state is right only where the solution holds '.'.
				if (tile.CurrentContentType == BoardTileContentType.EmptySure || tile.CurrentContentType == BoardTileContentType.EmptyUndefined)
				{
					if (solutionString[i] != '.')
					{
						if (highlightError) HighlightError(tile);
						return false;
					}
				}
				else
				if (tile.CurrentContentType == BoardTileContentType.TextFixed)
				{
					valueString = tile.GetCurrentFixedTextValue();
					// The shown digit is converted back into the solution's character form before
					// comparing, so both sides use the same encoding.
					value = Helpers.GetCharEsa(int.Parse(valueString));

					if (value != solutionString[i])
					{
						if (highlightError) HighlightError(tile);
						return false;
					}
				}
				else
				{
					// Any other content, such as a note, counts as wrong.
					if (highlightError) HighlightError(tile);
					return false;
				}
			}

			return true;
		}

		protected override void HighlightError(BoardTile tile)
		{
			var v = solutionString[tile.Index];

			if (v == '.')
			{
				// A '.' in the solution becomes sure-empty; any other character is turned into the
				// digit to select.
				var status = tile.SelectEmptySure();
				puzzleStatus.Add(status);
			}
			else
			{
				var n = ParseCharEsa(v, 'Z');
				var status = tile.SelectTextFixedValue(n.ToString());

				puzzleStatus.Add(status);
			}

			tile.Blink(BlinkType.Opacity);
		}

	}
}
