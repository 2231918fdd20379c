using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Graphics;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using Plugin.InAppBilling;
using Xunit;
using TileSide = LogicGames2.BorderPathBaseBoardPage.TileSide;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LogicGames2.Tests
{
  /// <summary>
  /// Plays the user: starts the app from its launcher, presses what the screen shows and touches
  /// tiles; reads a page's board through its fields.
  /// </summary>
  internal static class Phone
  {
    public const string Solved = "Puzzle solved !";

    /// <summary>
    /// A fresh app: no toasts, no saved settings, nothing bought, ads not paused.
    /// </summary>
    public static Activity Start()
    {
      Toast.ClearShown();
      PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit().Clear().Apply();
      StandInStore.Clear();
      InAppBillingHelper.price = 0;
      AppDelegate.InvertTapOrder = false;
      typeof(BaseBoardPage).GetField("adsPausedUntil", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
      return ActivityHost.StartLauncher(typeof(MainActivity).Assembly);
    }

    /// <summary>
    /// Opens the game's first puzzle from the launcher's button.
    /// </summary>
    public static BaseBoardPage Open(GameType game)
    {
      Start();
      Press(game.ToString());
      return (BaseBoardPage)ActivityHost.Top;
    }

    public static void Press(string text) => Find(text).PerformClick();

    /// <summary>
    /// The visible text view or button showing the text on the top page, null if none.
    /// </summary>
    public static TextView Find(string text) => Views(ActivityHost.Top.ContentView).OfType<TextView>().FirstOrDefault(v => v.Text == text);

    public static IEnumerable<View> Views(View view)
    {
      if (view == null || view.Visibility != ViewStates.Visible)
        return Enumerable.Empty<View>();

      var children = view is ViewGroup group ? Enumerable.Range(0, group.ChildCount).SelectMany(i => Views(group.GetChildAt(i))) : Enumerable.Empty<View>();
      return new[] { view }.Concat(children);
    }

    public static bool SolvedShown => Toast.Shown.Contains(Solved);

    public static List<BoardTile> Tiles(BaseBoardPage page) => Field<List<BoardTile>>(page, "tiles");

    public static T Field<T>(BaseBoardPage page, string name) => (T)typeof(BaseBoardPage).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);

    /// <summary>
    /// Touches the tile close to the middle of one of its sides.
    /// </summary>
    public static void Touch(BoardTile tile, TileSide side)
    {
      float x = side == TileSide.Left ? 1f : side == TileSide.Right ? tile.Width - 1f : tile.Width / 2f;
      float y = side == TileSide.Top ? 1f : side == TileSide.Bottom ? tile.Height - 1f : tile.Height / 2f;
      tile.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0));
      tile.DispatchTouchEvent(MotionEvent.Obtain(0, 50, MotionEventActions.Up, x, y, 0));
    }

    /// <summary>
    /// What the tile draws.
    /// </summary>
    public static string Drawn(BoardTile tile)
    {
      var canvas = new Canvas();
      tile.Draw(canvas);
      return string.Join(" | ", canvas.Drawn);
    }
  }
}
