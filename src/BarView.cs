using System.Drawing;
using Android.Content;
using Android.Views;

namespace LogicGames2
{
  /// <summary>
  /// The board view of a page: the tiles and dots are laid out in it.
  /// </summary>
  public class BarView : ViewGroup
  {
    public BarView(Context context, Rectangle frame) : base(context)
    {
      Frame = frame;
    }

    public Rectangle Frame { get; }
  }
}
