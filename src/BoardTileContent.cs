using System.Drawing;
using static LogicGames2.BaseBoardPage;

namespace LogicGames2
{
  /// <summary>
  /// One thing a tile can show: its type with the text, image, brush and shape it is drawn with.
  /// </summary>
  public class BoardTileContent
  {
    public BoardTileContent(BoardTileContentType type, string text, string emptyContent, ContentBrush brush, FillShape shape, float opacity)
    {
      Type = type;
      Text = text;
      EmptyContent = emptyContent;
      Brush = brush;
      Shape = shape;
      Opacity = opacity;
    }

    public BoardTileContentType Type { get; }
    public string Text { get; }

    /// <summary>
    /// The image path of Image content.
    /// </summary>
    public string EmptyContent { get; }

    public ContentBrush Brush { get; }
    public FillShape Shape { get; }
    public float Opacity { get; set; }
    public float ImageZoom { get; set; } = 1f;
    public float TextScaling { get; set; } = 1f;
    public PointF TextOffset { get; set; }
  }
}
