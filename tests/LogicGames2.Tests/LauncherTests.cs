using System;
using Android.Widget;
using Xunit;

namespace LogicGames2.Tests
{
  /// <summary>
  /// The launcher: a button per game (each opened in PuzzleDataTests) and the tap order setting.
  /// </summary>
  public class LauncherTests
  {
    [Fact]
    public void LauncherShowsEveryGameAndSavesTheTapOrder()
    {
      Assert.IsType<MainActivity>(Phone.Start());

      foreach (GameType game in Enum.GetValues(typeof(GameType)))
        Assert.NotNull(Phone.Find(game.ToString()));

      var invertTapOrder = (CheckBox)Phone.Find("Invert tap order");
      Assert.False(invertTapOrder.Checked);
      invertTapOrder.PerformClick();

      Assert.True(AppDelegate.InvertTapOrder);
      Assert.True(SettingsHelper.BoolForKey("InvertTapOrder"));
    }
  }
}
