namespace LogicGames2
{
  /// <summary>
  /// Names one puzzle: its game and its number.
  /// </summary>
  public class GamePuzzle
  {
    public GamePuzzle(GameType gameType, int puzzleNumber)
    {
      GameType = gameType;
      PuzzleNumber = puzzleNumber;
    }

    public GameType GameType { get; }
    public int PuzzleNumber { get; }
  }
}
