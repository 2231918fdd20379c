/*
 * Lets the player draw borders that split the board into regions, then colours those regions on
 * every change. After load, undo, restart, each border tap and a highlighted error, FillFlowerBeds
 * rebuilds the border layout from the tiles, finds the regions and repaints them. A region of
 * exactly three tiles that contains an 'O' is a finished bed and shows forest at 70% opacity. A
 * region with no 'O' becomes a pond, shown as sea. A region that has an 'O' but is the wrong size
 * is cleared. CheckSolution compares each tile's marked border path with the parsed solution
 * character.
 */
using Android.App;
using Android.Content.PM;
using Plugin.InAppBilling;
using System;
using System.Linq;

namespace LogicGames2
{
	[Activity]
	public class FlowerBedsAndPondsBoardPage : BorderPathBaseBoardPage
	{
		Random rnd = new Random((int)DateTime.Now.Ticks);

		public FlowerBedsAndPondsBoardPage() : base(GameType.FlowerBedsAndPonds)
		{
			allowBoardBorderTaps = false;

			// Undo and restart change borders, so the colours have to be rebuilt after them.
			base.UndoFired += FlowerBedsAndPondsBoardPage_UndoFired;
			base.RestartFired += FlowerBedsAndPondsBoardPage_RestartFired;
		}

		protected override void OnPuzzleLoadCompleted()
		{
			// The base load runs first so the tiles and their borders exist before the regions are
			// coloured.
			base.OnPuzzleLoadCompleted();

			FillFlowerBeds();
		}

		private void FlowerBedsAndPondsBoardPage_UndoFired(object sender, EventArgs e)
		{
			FillFlowerBeds();
		}

		private void FlowerBedsAndPondsBoardPage_RestartFired(object sender, EventArgs e)
		{
			FillFlowerBeds();
		}

		protected override void SetupBoard()
		{
			initialSetup = puzzleDetails[2];
			solutionString = puzzleDetails[3];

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
			tile.RestoreBorderTriggered += tile_RestoreBorderTriggered;
			tile.SetBorder(TileBorders.MinTileBorders);

			// All three cell kinds send border taps through flowerBedTile_BorderTapped; only the
			// overlay image differs.
			if (initialSetup[tileIndex] == 'O')
			{
				string flower = ImageHelper.RandomFlower;
				tile.SetBackgroundItem2(BoardTileContentType.Image, null, flower, ContentBrush.Normal, FillShape.Square, 1f).ImageZoom = 0.5f;

				tile.BorderTapped += flowerBedTile_BorderTapped;
			}
			else
			if (initialSetup[tileIndex] == '#')
			{
				tile.SetBackgroundItem2(BoardTileContentType.Image, null, ImageHelper.forest_lighter, ContentBrush.Normal, FillShape.Square, 1f);

				tile.BorderTapped += flowerBedTile_BorderTapped;
			}
			else
			{
				tile.BorderTapped += flowerBedTile_BorderTapped;
			}

			tiles.Add(tile);

			return tile;
		}

		protected bool flowerBedTile_BorderTapped(BorderPathBoardTile sender, TileSide tapPosition)
		{
			// The base handler runs first so the new border is in place before the regions are
			// recomputed, and its result is passed back unchanged.
			var r = tile_BorderTapped(sender, tapPosition);

			FillFlowerBeds();

			return r;
		}

		protected override bool CheckSolution(bool highlightError)
		{
			// An empty solution means the puzzle can never be reported as solved.
			if (string.IsNullOrEmpty(solutionString))
				return false;

			for (int i = 0; i < boardSize * boardSize; i++)
			{
				var tile = (BorderPathBoardTile)tiles[i];

				var v = ParseCharEsa(solutionString[i]);

				if (v != (int)tile.MarkedBorderPath)
				{
					if (highlightError)
					{
						HighlightError(tile);
						// The board is repainted after the highlight so the region colours follow
						// the borders it leaves.
						FillFlowerBeds();
					}

					return false;
				}
			}

			return true;
		}

		private void FillFlowerBeds()
		{
			string borders = RegionHelper.GetBorderLayout(tiles.ToArray());

			var regions = RegionHelper.FindRegionsList(borders, boardSize);

			bool has3 = false, hasO = false;
			foreach (var region in regions)
			{
				// Both flags are reset for each region. Only the first 'O' found decides the
				// outcome, since each branch stops the scan.
				has3 = false;
				hasO = false;

				for (int i = 0; i < region.Length; i++)
				{
					var t = region[i];

					if (initialSetup[t] == 'O')
					{
						hasO = true;

						if (region.Length != 3)
							break;
						else
						{
							has3 = true;

							break;
						}
					}
				}

				for (int i = 0; i < region.Length; i++)
				{
					var t = region[i];

					// For example, three tiles with an 'O' become forest, four tiles with an 'O'
					// are cleared, and a region with no 'O' becomes sea.
					if (has3)
					{
						tiles[t].SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.forest, ContentBrush.Normal, FillShape.Square, 1f, true).Opacity = 0.7f;
					}
					else
					if (!hasO)
					{
						tiles[t].SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.sea, ContentBrush.Normal, FillShape.Square, 1f, true);
					}
					else
						tiles[t].SetBackgroundItem(BoardTileContentType.EmptyUndefined, null, null, ContentBrush.Normal, FillShape.Square, 1f, true);
				}
			}
		}
	}
}
