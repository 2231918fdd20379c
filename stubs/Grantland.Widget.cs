// Stand-in for the Grantland AndroidAutofitTextView library (Grantland.Widget.AutofitHelper): a small
// working replacement that shrinks a TextView's text size until its text fits the view's width.
using Android.Widget;

namespace Grantland.Widget
{
  /// <summary>Shrinks a TextView's text (step 0.5, not below 8) until it fits the width.</summary>
  public class AutofitHelper
  {
    const float MinTextSize = 8f;
    const float Step = 0.5f;

    AutofitHelper() { }

    public static AutofitHelper Create(TextView view)
    {
      float width = view.Width > 0 ? view.Width : view.Context.Resources.DisplayMetrics.WidthPixels;
      while (view.TextSize > MinTextSize && view.Paint.MeasureText(view.Text) > width)
      {
        view.TextSize = System.Math.Max(MinTextSize, view.TextSize - Step);
      }
      return new AutofitHelper();
    }
  }
}
