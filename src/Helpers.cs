using System;
using Android.Content;
using Android.Widget;

namespace LogicGames2
{
  /// <summary>
  /// Small helpers shared by the pages.
  /// </summary>
  public static class Helpers
  {
    /// <summary>
    /// Tells the user the message.
    /// </summary>
    public static void ShowAlert(Context context, string message)
    {
      Toast.MakeText(context, message, ToastLength.Long).Show();
    }

    /// <summary>
    /// 0-9 as '0'-'9', 10 on as 'A' on: the inverse of ParseCharEsa.
    /// </summary>
    public static char GetCharEsa(int value)
    {
      return value < 10 ? (char)('0' + value) : (char)('A' + value - 10);
    }

    /// <summary>
    /// The direction of an arrow char: &lt; &gt; ^ v.
    /// </summary>
    public static Direction GetDirection(char c)
    {
      switch (c)
      {
        case '<': return Direction.Left;
        case '>': return Direction.Right;
        case '^': return Direction.Up;
        case 'v': return Direction.Down;
        default: throw new ArgumentException("Not an arrow: " + c);
      }
    }
  }
}
