/*
 * Lets the player draw borders that split the board into three-tile flower beds around fixed hedge
 * cells. '#' hedge tiles are walled off after setup, and taps that would cross into a hedge are
 * refused. FillFlowerBeds recolours the regions after load, undo, restart, each accepted border
 * tap and a highlighted error. Each region is found from the current border layout, and its
 * non-hedge tiles are drawn brighter when it forms a finished bed. CheckSolution compares each
 * tile's marked border path with the parsed solution character and stops at the first mismatch.
 */
using Android.App;
using Android.Content.PM;
using Plugin.InAppBilling;
using System;
using System.Linq;

namespace LogicGames2
{
	[Activity]
	public class FlowerBedsBoardPage : BorderPathBaseBoardPage
	{
		Random rnd = new Random((int)DateTime.Now.Ticks);

		public FlowerBedsBoardPage() : base(GameType.FlowerBeds)
		{
			allowBoardBorderTaps = false;

			// Undo and restart change borders, so the bed colours are rebuilt after them.
			base.UndoFired += FlowerBedsBoardPage_UndoFired;
			base.RestartFired += FlowerBedsBoardPage_RestartFired;
		}

		protected override void OnPuzzleLoadCompleted()
		{
			base.OnPuzzleLoadCompleted();

			FillFlowerBeds();
		}

		private void FlowerBedsBoardPage_UndoFired(object sender, EventArgs e)
		{
			FillFlowerBeds();
		}

		private void FlowerBedsBoardPage_RestartFired(object sender, EventArgs e)
		{
			FillFlowerBeds();
		}

		private void drawHedgesBorders()
		{
			// Each inner side of a hedge is toggled, and sides on the board's edge are skipped.
			// With boardSize 5, tile 7 (row 1, col 2) toggles all four sides, while tile 0 toggles
			// only right and bottom.
			for (int i = 0; i < tiles.Count; i++)
			{
				if (initialSetup[i] == '#')
				{
					if (i % boardSize != 0)
						ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Left);
						
					if (i % boardSize != boardSize - 1)
						ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Right);

					if (i / boardSize != 0)
						ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Top);

					if (i / boardSize != boardSize - 1)
						ToggleSideBorder((BorderPathBoardTile)tiles[i], TileSide.Bottom);
				}
			}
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
			
			// This runs only once every tile has been created, because it walks the whole tiles
			// list.
			drawHedgesBorders();
		}

		protected override BoardTile CreateBoardTile(int tileIndex)
		{
			BorderPathBoardTile tile = new BorderPathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f);
			tile.RestoreBorderTriggered += tile_RestoreBorderTriggered;
			tile.SetBorder(TileBorders.MinTileBorders);

			if (initialSetup[tileIndex] == 'O')
			{
				string flower = ImageHelper.RandomFlower;

				// Open and 'O' tiles start at the same 50% forest that FillFlowerBeds uses for
				// regions that are not finished beds.
				tile.SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.forest, ContentBrush.Normal, FillShape.Square, 0.5f);
				tile.SetBackgroundItem2(BoardTileContentType.Image, null, flower, ContentBrush.Normal, FillShape.Square, 1f).ImageZoom = 0.5f;

				tile.BorderTapped += flowerBedTile_BorderTapped;
			}
			else
			if (initialSetup[tileIndex] == '#')
			{
				// Hedge tiles get no BorderTapped handler, so taps on their own borders do
				// nothing.
				tile.SetBackgroundItem2(BoardTileContentType.Image, null, ImageHelper.forest_lighter, ContentBrush.Normal, FillShape.Square, 1f);
			}
			else
			{
				tile.SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.forest, ContentBrush.Normal, FillShape.Square, 0.5f);

				tile.BorderTapped += flowerBedTile_BorderTapped;
			}


			tiles.Add(tile);

			return tile;
		}

		protected bool flowerBedTile_BorderTapped(BorderPathBoardTile sender, TileSide tapPosition)
		{
			// Only the four sides lead to a neighbour check; any other tap position goes straight
			// to the base handler.
			switch (tapPosition)
			{
				case TileSide.Left:
				case TileSide.Top:
				case TileSide.Right:
				case TileSide.Bottom:
					var senderNeighbour = BoardHelper.GetTileAt(tiles, tapPosition, sender.Index);

					// A tap toward a hedge neighbour is refused without changing borders or
					// repainting. A missing neighbour at the board edge lets the tap through.
					if (senderNeighbour != null && this.initialSetup[senderNeighbour.Index] == '#')
						return false;

					break;
			}

			// The border is changed first so FillFlowerBeds sees the new regions.
			var r = tile_BorderTapped(sender, tapPosition);

			this.FillFlowerBeds();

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

				// The solution character is parsed to the same integer form as the tile's
				// MarkedBorderPath before comparing.
				var v = ParseCharEsa(solutionString[i]);

				if (v != (int)tile.MarkedBorderPath)
				{
					if (highlightError)
					{ 
						HighlightError(tile);
						// The board is repainted after the highlight so the bed colours follow the
						// borders it leaves.
						FillFlowerBeds();
					}

					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Each region of exactly 3 tiles holding an 'O' is a finished bed, drawn as forest at 70%
		/// opacity; the tiles of every other region go back to forest at 50%. Hedge tiles keep theirs.
		/// </summary>
		private void FillFlowerBeds()
		{
			string borders = RegionHelper.GetBorderLayout(tiles.ToArray());

			foreach (var region in RegionHelper.FindRegionsList(borders, boardSize))
			{
				// For example, a three-tile region holding one 'O' is a bed, while a two-tile or
				// four-tile region with an 'O' is not.
				bool isBed = region.Length == 3 && region.Any(t => initialSetup[t] == 'O');

				foreach (var t in region)
				{
					if (initialSetup[t] != '#')
						tiles[t].SetBackgroundItem(BoardTileContentType.Image, null, ImageHelper.forest, ContentBrush.Normal, FillShape.Square, isBed ? 0.7f : 0.5f, true);
				}
			}
		}
	}
}
