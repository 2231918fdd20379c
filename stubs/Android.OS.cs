// Stand-in for Xamarin.Android's Android.OS namespace: only the Bundle type that OnCreate receives.

namespace Android.OS
{
  /// <summary>Saved instance state; the stand-in never saves any, so OnCreate always gets null.</summary>
  public sealed class Bundle { }
}
