using Android.Content;
using Android.Views;
using Android.Widget;

namespace LogicGames2
{
  /// <summary>
  /// The panel that writes a tile's note: one button per note char, each toggling that char in
  /// the note; the ' ' button clears it.
  /// </summary>
  public class NoteInputPanel : LinearLayout
  {
    private BoardTile tile;

    public NoteInputPanel(Context context) : base(context)
    {
      Visibility = ViewStates.Gone;
    }

    public string AvailableNoteChars
    {
      set
      {
        RemoveAllViews();

        foreach (var noteChar in value)
          RoundedButton.AddTo(this, noteChar.ToString(), (sender, e) => WriteNote(noteChar));
      }
    }

    /// <summary>
    /// Shows the panel for the tile's note.
    /// </summary>
    public void Open(BoardTile tile)
    {
      this.tile = tile;
      Visibility = ViewStates.Visible;
    }

    public void Close()
    {
      tile = null;
      Visibility = ViewStates.Gone;
    }

    private void WriteNote(char noteChar)
    {
      if (noteChar == ' ')
        tile.NoteText = "";
      else if (tile.NoteText.Contains(noteChar))
        tile.NoteText = tile.NoteText.Replace(noteChar.ToString(), "");
      else
        tile.NoteText += noteChar;

      tile.Invalidate();
    }
  }
}
