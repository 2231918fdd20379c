using Android.Content;
using Android.Widget;

namespace LogicGames2
{
  /// <summary>
  /// The app's text label.
  /// </summary>
  public class CustomTextView : TextView
  {
    public CustomTextView(Context context) : base(context)
    {
    }
  }
}
