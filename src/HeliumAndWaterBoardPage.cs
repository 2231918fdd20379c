/*
 * Builds a square puzzle board in which each open cell can be cleared, marked with one of two
 * images or given a note, while cells marked '#' in the solution become fixed wood blocks.
 * SetupBoard reads the border layout and the solution from puzzleDetails. It then creates tiles
 * row by row, so each tile's position in tiles matches its index in solutionString, and
 * CheckSolution and HighlightError both depend on that match. On open tiles the content indexes
 * follow the order in which contents are added, so index 2 is the balloon image and index 3 the
 * dumbbell.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace LogicGames2
{
	[Activity]
	public class HeliumAndWaterBoardPage : BaseBoardPage
    {
		/// <summary>
		/// Border layout string taken from puzzleDetails[2] and handed to BorderUp once every tile
		/// is placed.
		/// </summary>
		private string bordersLayout = "";
		private Random rnd = new Random();

		public HeliumAndWaterBoardPage() : base(GameType.HeliumAndWater, " •\u06DD۞?")
        {
		}

		protected override void SetupBoard()
		{
			bordersLayout = puzzleDetails[2];
			solutionString = puzzleDetails[3];

			tileWidth = (float)MiddleBarView.Frame.Width / boardSize;
			SetupBoardGrid(boardSize, 0);

			// Counts row by row, so on a 6x6 board the tile at row 2, column 3 gets index 15
			// (2*6+3).
			int tileIndex = 0;
			BoardTile tile = null;
			for (int i = 0; i < boardSize; i++)
			{
				for (int j = 0; j < boardSize; j++)
				{
					tile = CreateBoardTile(tileIndex);
					AddTileToBoardGrid(tile, i, j);
					tileIndex++;
				}
			}

			BorderUp(bordersLayout, 5f, 1f, 0);
		}

		protected override BoardTile CreateBoardTile(int tileIndex)
		{
			BoardTile tile = new BoardTile(this, tileWidth, tileIndex);
			// A '#' tile gets a single content and no tap or hold handlers, so the player cannot
			// change it, and CycleContent shows the wood image straight away.
			if (solutionString[tileIndex] == '#')
			{
				tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.woodH, ContentBrush.Normal, FillShape.Square, 1f).Opacity = 0.7f;
				tile.CycleContent();
			}
			else
			{
				// This order fixes the content indexes that CheckSolution and HighlightError use:
				// 0 undecided, 1 sure-empty, 2 balloon, 3 dumbbell, 4 note.
				tile.AddPossibleContent(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f);
				tile.AddPossibleContent(BoardTileContentType.EmptySure, null, null, ContentBrush.Normal, FillShape.Square, 1f);
				tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.RandomBalloon, ContentBrush.Normal, FillShape.Square, 1f);
				tile.AddPossibleContent(BoardTileContentType.Image, null, ImageHelper.RandomDumbbell, ContentBrush.Normal, FillShape.Square, 1f);
				tile.AddPossibleContent(BoardTileContentType.Note, null, null, ContentBrush.Accent, FillShape.Square, 1f);
				tile.Tapped += tile_Tapped;
				tile.Held += tile_Held;
			}
			tiles.Add(tile);
			return tile;
		}

		protected override bool CheckSolution(bool highlightError)
		{
			// With no solution loaded, the board never counts as solved.
			if (solutionString.Length == 0)
				return false;

			// Stops at the first wrong tile, so with highlightError set only that one tile is
			// corrected; a '#' solution tile matches no branch below and is not checked.
			for (int i = 0; i < boardSize * boardSize; i++)
			{
				BoardTile tile = tiles[i];

				if (tile.CurrentContentType == BoardTileContentType.Image)
				{
					if (solutionString[i] == 'B' && tile.ContentIndex != 3)
					{
						if (highlightError)
						{
							HighlightError(tile);
						}
						return false;
					}
					if (solutionString[i] == 'W' && tile.ContentIndex != 2)
					{
						if (highlightError)
						{
							HighlightError(tile);
						}
						return false;
					}
				}

				// 'B' needs the dumbbell (index 3) and 'W' the balloon (index 2); '.' accepts any
				// content that is not an image, so a note or either empty state passes.
				if (solutionString[i] == 'B')
				{
					if (tile.CurrentContentType != BoardTileContentType.Image || tile.ContentIndex != 3)
					{
						if (highlightError)
						{
							HighlightError(tile);
						}
						return false;
					}
				}
				else if (solutionString[i] == 'W')
				{
					if (tile.CurrentContentType != BoardTileContentType.Image || tile.ContentIndex != 2)
					{
						if (highlightError)
						{
							HighlightError(tile);
						}
						return false;
					}
				}
				else if (solutionString[i] == '.')
				{
					if (tile.CurrentContentType == BoardTileContentType.Image)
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

		protected override void HighlightError(BoardTile tile)
		{
			TileStatus status;
			// Moves the tile to its solved content, using sure-empty for '.'; any other solution
			// character returns without recording a status or blinking.
			if (solutionString[tile.Index] == 'B')
			{
				status = tile.ChangeContent(3);
			}
			else if (solutionString[tile.Index] == 'W')
			{
				status = tile.ChangeContent(2);
			}
			else if (solutionString[tile.Index] == '.')
			{
				status = tile.ChangeContent(1);
			}
			else
			{
				return;
			}
			puzzleStatus.Add(status);
			tile.Blink(BlinkType.Opacity);
		}
	}
}
