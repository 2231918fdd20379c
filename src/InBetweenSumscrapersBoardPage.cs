/*
 * Builds a puzzle board whose inner boardSize-square grid holds numbers or a building image, with
 * clue numbers along the bottom row and down the right column. SetupBoard makes the grid one cell
 * larger than boardSize to fit the clues. It places the clue tiles first and the playable tiles
 * after them, and only the playable tiles go into tiles, so their indexes line up with
 * solutionString. CheckSolution compares each playable tile with its solution character, and
 * HighlightError sets a wrong tile to that character.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace LogicGames2
{
	[Activity]
	public class InBetweenSumscrapersBoardPage : BaseBoardPage
	{
		public InBetweenSumscrapersBoardPage() : base(GameType.InBetweenSumscrapers, " •█?")
		{
		}

		protected override void SetupBoard()
		{
			string outerBoardValues = puzzleDetails[2];
			solutionString = puzzleDetails[3];

			// The note characters match the tile's numbers, so for boardSize 6 this gives "
			// 1234█?".
			string noteNumbers = " ";
			for (int z = 0; z < boardSize - 2; z++)
			{
				noteNumbers += (z + 1).ToString();
			}
			noteNumbers += "█?";
			noteInputPanel.AvailableNoteChars = noteNumbers;

			int outerBoardSize = boardSize + 1;

			tileWidth = ((float)MiddleBarView.Frame.Width / outerBoardSize) - 0.1f;
			SetupBoardGrid(outerBoardSize, 0);

			int tileIndex = 0;
			int outerBoardIndex = 0;
			BoardTile tile = null;
			// The first boardSize clue characters run left to right along the bottom row and the
			// next boardSize run down the right column, so outerBoardValues needs at least
			// 2*boardSize characters; the bottom-right corner cell gets no tile.
			for (int i = 0; i < outerBoardSize - 1; i++)
			{
				// tileIndex is still 0 at this point and clue tiles are never added to tiles, so
				// the playable tiles start at index 0.
				tile = CreateOuterBoardTile(tileIndex, outerBoardValues[outerBoardIndex]);
				AddTileToBoardGrid(tile, outerBoardSize - 1, i);
				outerBoardIndex++;
			}

			for (int i = 0; i < outerBoardSize - 1; i++)
			{
				tile = CreateOuterBoardTile(tileIndex, outerBoardValues[outerBoardIndex]);
				AddTileToBoardGrid(tile, i, outerBoardSize - 1);
				outerBoardIndex++;
			}

			for (int i = 0; i < outerBoardSize - 1; i++)
			{
				for (int j = 0; j < outerBoardSize - 1; j++)
				{
					tile = CreateBoardTile(tileIndex);
					AddTileToBoardGrid(tile, i, j);
					tileIndex++;
				}
			}
		}

		private BoardTile CreateOuterBoardTile(int tileIndex, char outerBoardFixedValue)
		{
			BoardTile tile = new BoardTile(this, tileWidth, tileIndex);
			// A character that ParseCharEsa cannot read returns -1 and shows as a blank clue.
			int val = ParseCharEsa(outerBoardFixedValue);
			if (val != -1)
			{
				tile.AddPossibleContent(BoardTileContentType.TextFixed, val.ToString(), null, ContentBrush.Subtle, FillShape.Square, 1f);
			}
			else
			{
				tile.AddPossibleContent(BoardTileContentType.TextFixed, " ", null, ContentBrush.Subtle, FillShape.Square, 1f);
			}
			// A clue tile has one fixed content and no handlers, so CycleContent shows it and the
			// player cannot change it.
			tile.CycleContent();
			tile.SetBorder(TileBorders.NoTileBorders);
			tile.FadeIn();
			return tile;
		}

		protected override BoardTile CreateBoardTile(int tileIndex)
		{
			BoardTile tile = new BoardTile(this, tileWidth, tileIndex);
			// Content indexes run 0 for undecided, then 1 to boardSize-2 for the numbers, then the
			// building image and finally the note; for boardSize 6 the image is 5 and the note 6.
			tile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f);
			for (int i = 0; i < boardSize - 2; i++)
			{
				tile.AddPossibleContent(BoardTileContentType.TextFixed, (i + 1).ToString(), null, ContentBrush.Normal, FillShape.Square, 1f);
			}
			tile.AddPossibleContent(BoardTileContentType.Image, null, "Images/128/office_building.png", ContentBrush.Normal, FillShape.Square, 1f);
			tile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1f);
			tile.Tapped += tile_Tapped;
			tile.Held += tile_Held;

			tiles.Add(tile);
			return tile;
		}

		protected override bool CheckSolution(bool highlightError)
		{
			for (int i = 0; i < boardSize * boardSize; i++)
			{
				BoardTile tile = tiles[i];

				if (tile.CurrentContentType == BoardTileContentType.Image)
				{
					if (solutionString[i] != '#')
					{
						if (highlightError)
						{
							HighlightError(tile);
						}
						return false;
					}
				}
				else if (tile.CurrentContentType == BoardTileContentType.TextFixed)
				{
					// Only the first character of the tile's text is compared, so each solution
					// number has to be a single character.
					if (solutionString[i] != tile.GetCurrentFixedTextValue()[0])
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
					// An undecided tile, a note or any other content counts as wrong, so every
					// playable tile must hold either a number or the building.
					if (highlightError)
					{
						HighlightError(tile);
					}
					return false;
				}
			}
			return true;
		}

		protected override void HighlightError(BoardTile tile)
		{
			TileStatus status;
			// '#' stands for the building; any other character sets the tile to the number text
			// equal to that character.
			if (solutionString[tile.Index] == '#')
			{
				status = tile.SelectImage();
			}
			else
			{
				status = tile.SelectTextFixedValue(solutionString[tile.Index].ToString());
			}
			puzzleStatus.Add(status);
			tile.Blink(BlinkType.Opacity);
		}
	}
}
