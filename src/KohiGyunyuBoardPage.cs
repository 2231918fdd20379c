/*
 * Builds a square line-path board in which a tile shows a coffee bean, cow face or cup image
 * behind it when the initial setup holds 'B', 'W' or 'G', while other cells stay plain. Every tile
 * accepts border taps. The initial setup and the solution come from puzzleDetails[2] and [3], and
 * tiles are created row by row so each tile's index matches its place in those strings.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace LogicGames2
{
	[Activity]
	public class KohiGyunyuBoardPage : LinePathBaseBoardPage
    {
		public KohiGyunyuBoardPage() : base(GameType.KohiGyunyu, " •┌┐└┘│─├┬┤┴?")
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
			// No tile gets a fill content or a Held handler, so only borders change, and restores
			// go through tile_RestoreStatusTriggered.
			LinePathBoardTile tile = new LinePathBoardTile(this, tileWidth, tileIndex, ContentBrush.Accent, 0.6f, 14f);
			tile.BorderTapped += tile_BorderTapped;
			tile.RestoreStatusTriggered += tile_RestoreStatusTriggered;
			tile.SetBorder(TileBorders.MinTileBorders);
			if (initialSetup[tileIndex] == 'B')
			{
				BoardTileContent background = tile.SetBackgroundItem(BoardTileContentType.Image, null, "Images/TileContent/coffeebean.png", ContentBrush.Normal, FillShape.Square, 1f);
				// Each background image is drawn at 0.7 zoom.
				background.ImageZoom = 0.7f;
			}
			else if (initialSetup[tileIndex] == 'W')
			{
				BoardTileContent background = tile.SetBackgroundItem(BoardTileContentType.Image, null, "Images/TileContent/cow_face.png", ContentBrush.Normal, FillShape.Square, 1f);
				background.ImageZoom = 0.7f;
			}
			else if (initialSetup[tileIndex] == 'G')
			{
				BoardTileContent background = tile.SetBackgroundItem(BoardTileContentType.Image, null, "Images/TileContent/cup.png", ContentBrush.Normal, FillShape.Square, 1f);
				background.ImageZoom = 0.7f;
			}
			tiles.Add(tile);
			return tile;
		}
	}
}
