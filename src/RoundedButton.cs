using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace LogicGames2
{
  /// <summary>
  /// The app's button, drawn with a rounded border BorderWidth wide.
  /// </summary>
  public class RoundedButton : Button
  {
    public RoundedButton(Context context, string text) : base(context)
    {
      Text = text;
    }

    public float BorderWidth { get; set; } = 1f;

    /// <summary>
    /// Adds a button showing the text to the layout; click is called when it is pressed.
    /// </summary>
    internal static RoundedButton AddTo(ViewGroup layout, string text, EventHandler click)
    {
      var button = new RoundedButton(layout.Context, text);
      button.Click += click;
      layout.AddView(button);
      return button;
    }
  }
}
