using Android.Content;
using Android.Widget;

namespace LogicGames2
{
  /// <summary>
  /// The app's image view.
  /// </summary>
  public class CustomImageView : ImageView
  {
    public CustomImageView(Context context) : base(context)
    {
    }
  }
}
