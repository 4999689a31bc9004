using System.Drawing;

namespace PriveNex
{
    /// <summary>
    /// An object with a fore and back (fill) colour the formatting toolbar can change.
    /// </summary>
    public interface IColorFormattable
    {
        Color ForeColor { get; set; }
        Color BackColor { get; set; }
    }
}
