/*
 * Sets up a line-path puzzle in which cells can be filled by holding them and lines are drawn
 * across cell borders. Clue cells from the initial setup show their character and cannot be
 * filled. Tiles are created row by row, so each tile's position in tiles matches its index in
 * solutionString. CheckSolution expects 'F' for filled cells and, for every other cell, a
 * character that ParseCharEsa turns into the tile's side flags. HighlightError corrects a wrong
 * tile by filling it or by toggling only the borders that differ, and restores from stored
 * statuses undo either a fill change or a border change.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace LogicGames2
{
	[Activity]
	public class KoburinBoardPage : LinePathBaseBoardPage
    {
		public KoburinBoardPage() : base(GameType.Koburin)
		{
		}

		protected override void SetupBoard()
		{
			initialSetup = puzzleDetails[2];
			solutionString = puzzleDetails[3];

			tileWidth = (float)MiddleBarView.Frame.Width / boardSize;
			SetupBoardGrid(boardSize, 0);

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
		}

		protected override BoardTile CreateBoardTile(int tileIndex)
		{
			LinePathBoardTile tile = new LinePathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.8f, 14f);
			tile.BorderTapped += tile_BorderTapped;
			tile.RestoreStatusTriggered += KoburinTile_RestoreStatusTriggered;
			tile.SetBorder(TileBorders.MinTileBorders);
			// Only '.' cells get the fill content and the Held handler; any other character
			// becomes fixed background text, and the cell can still take lines.
			if (initialSetup[tileIndex] == '.')
			{
				tile.AddPossibleContent(BoardTileContentType.FullSure, null, null, ContentBrush.Normal, FillShape.Square, 1f);
				tile.Held += KoburinTile_Held;
			}
			else
			{
				tile.SetBackgroundItem(BoardTileContentType.TextFixed, initialSetup[tileIndex].ToString(), null, ContentBrush.Subtle, FillShape.Square, 1f);
			}
			tiles.Add(tile);
			return tile;
		}

		/// <summary>
		/// If the stored content index differs from the tile's, the status recorded a fill change
		/// and the content is put back; otherwise it recorded a border tap, whose side is kept in
		/// ExtraValue and is tapped again.
		/// </summary>
		protected bool KoburinTile_RestoreStatusTriggered(LinePathBoardTile sender, TileStatus status)
		{
			if (status.ContentIndex != sender.ContentIndex)
			{
				sender.ChangeContent(status.ContentIndex);
				return true;
			}
			else
			{
				return BorderTapped(sender, (TileSide)status.ExtraValue, false);
			}
		}

		protected void KoburinTile_Held(object sender, EventArgs e)
		{
			BoardTile tile = (BoardTile)sender;
			// The change is recorded and the board is checked for a win after every hold.
			TileStatus status = tile.CycleContent();
			puzzleStatus.Add(status);
			CheckWinning();
		}

		protected override bool CheckSolution(bool highlightError)
		{
			if (string.IsNullOrEmpty(solutionString))
				return false;

			for (int i = 0; i < boardSize * boardSize; i++)
			{
				LinePathBoardTile tile = (LinePathBoardTile)tiles[i];

				// A filled cell has content index 1; any cell not marked 'F' must be unfilled, and
				// its line sides read as an integer must equal the parsed solution value.
				if (solutionString[i] == 'F')
				{
					if (tiles[i].ContentIndex != 1)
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
					if (tiles[i].ContentIndex == 1)
					{
						if (highlightError)
						{
							HighlightError(tile);
						}
						return false;
					}
					int intValue = ParseCharEsa(solutionString[i]);
					if (intValue != (int)tile.LinePathValues)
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
			if (solutionString[tile.Index] == 'F')
			{
				// An 'F' tile fails only when its content index is not 1, and CycleContent moves
				// it on to its next content.
				TileStatus status = tile.CycleContent();
				puzzleStatus.Add(status);
			}
			else
			{
				// Unfills the tile first and records that change.
				if (tile.ContentIndex != 0) puzzleStatus.Add(tile.ChangeContent(0));
				LinePathBoardTile lpTile = (LinePathBoardTile)tile;
				int intValue = ParseCharEsa(solutionString[tile.Index]);
				TileSide solutionTileSide = (TileSide)intValue;
				TileSide currentTileSide = lpTile.LinePathValues;
				// XOR keeps only the sides that differ: a solution of Left and Top against a
				// current Top and Right gives Left and Right, so only those two borders are
				// tapped.
				TileSide diffTileSide = solutionTileSide ^ currentTileSide;
				if (Convert.ToBoolean(diffTileSide & TileSide.Left))
				{
					BorderTapped(lpTile, TileSide.Left, true);
				}
				if (Convert.ToBoolean(diffTileSide & TileSide.Top))
				{
					BorderTapped(lpTile, TileSide.Top, true);
				}
				if (Convert.ToBoolean(diffTileSide & TileSide.Right))
				{
					BorderTapped(lpTile, TileSide.Right, true);
				}
				if (Convert.ToBoolean(diffTileSide & TileSide.Bottom))
				{
					BorderTapped(lpTile, TileSide.Bottom, true);
				}
			}
			tile.Blink(BlinkType.Opacity);
		}
	}
}
