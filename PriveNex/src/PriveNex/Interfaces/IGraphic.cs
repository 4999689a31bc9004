using System.Drawing;

namespace PriveNex
{
    /// <summary>
    /// Something a ContainerControl can draw: it draws itself centred on the current origin, at
    /// its own Size.
    /// </summary>
    public interface IGraphic
    {
        void Draw(Graphics g, float scale, bool printing);
        SizeF Size { get; }
    }
}
