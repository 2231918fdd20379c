// Stand-in for Xamarin.Android's Android.Util namespace: the screen metrics of a plain 480x800 phone.

namespace Android.Util
{
  /// <summary>Size and density of the (imaginary) screen.</summary>
  public class DisplayMetrics
  {
    public int WidthPixels { get; set; } = 480;
    public int HeightPixels { get; set; } = 800;
    public float Density { get; set; } = 1f;
  }
}
