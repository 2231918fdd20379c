namespace LogicGames2
{
  /// <summary>
  /// A move on one tile, kept for undo: the content index to go back to and, for border and line
  /// moves, the side in ExtraValue.
  /// </summary>
  public class TileStatus
  {
    /// <summary>
    /// A snapshot of the tile, or, with previousStatus, the record of a change that keeps the
    /// content index from before it.
    /// </summary>
    public TileStatus(BoardTile tile, TileStatus previousStatus = null)
    {
      Tile = tile;
      ContentIndex = previousStatus == null ? tile.ContentIndex : previousStatus.ContentIndex;
    }

    public BoardTile Tile { get; }
    public int ContentIndex { get; }
    public int ExtraValue { get; internal set; }
  }
}
