// Stand-in for the ad network (Xamarin's Google Play Services Ads binding, namespace Android.Gms.Ads):
// a plain banner view that draws the text "Ad" and a rewarded video whose Show rewards at once.
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace Android.Gms.Ads
{
  /// <summary>A banner ad view; LoadAd marks it loaded.</summary>
  public class AdView : View
  {
    readonly Paint paint = new Paint();

    public AdView(Context context) : base(context) { }

    public bool IsLoaded { get; private set; }

    public void LoadAd(AdRequest request) => IsLoaded = true;

    protected override void OnDraw(Canvas canvas) => canvas.DrawText("Ad", 0, paint.TextSize, paint);
  }

  /// <summary>A request for an ad, made by its Builder.</summary>
  public class AdRequest
  {
    AdRequest() { }

    /// <summary>Builds an AdRequest.</summary>
    public class Builder
    {
      public AdRequest Build() => new AdRequest();
    }
  }

  /// <summary>A rewarded video ad; Show raises Rewarded at once.</summary>
  public class RewardedVideoAd
  {
    public RewardedVideoAd(Context context) { }

    public event EventHandler Rewarded;

    public void Show() => Rewarded?.Invoke(this, EventArgs.Empty);
  }
}
