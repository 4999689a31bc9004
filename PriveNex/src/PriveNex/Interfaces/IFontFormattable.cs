using System.Drawing;

namespace PriveNex
{
    /// <summary>
    /// An object whose text font and colour the formatting toolbar can change.
    /// </summary>
    public interface IFontFormattable
    {
        Font Font { get; set; }
        Color FontColor { get; set; }
    }
}
