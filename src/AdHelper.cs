using Android.Content;
using Android.Gms.Ads;

namespace LogicGames2
{
  /// <summary>
  /// Shows the ads: the banner of the board pages and the rewarded video.
  /// </summary>
  public static class AdHelper
  {
    /// <summary>
    /// Plays a rewarded video; the controller is told once the reward is earned.
    /// </summary>
    public static void ShowRewardAd(BaseBoardPage boardPage, IRewardViewController controller)
    {
      var video = new RewardedVideoAd(boardPage);
      video.Rewarded += (sender, e) => controller.RewardObtained();
      video.Show();
    }

    /// <summary>
    /// A loaded banner view.
    /// </summary>
    public static AdView CreateBanner(Context context)
    {
      var banner = new AdView(context);
      banner.LoadAd(new AdRequest.Builder().Build());
      return banner;
    }
  }
}
