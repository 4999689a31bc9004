using System.Drawing;
using System.Drawing.Drawing2D;

namespace PriveNex
{
    /// <summary>
    /// Draws sketches onto pages and pictures.
    /// </summary>
    public static class Frame
    {
        /// <summary>
        /// Draws sketch centred in area at scale, clipped to area.
        /// </summary>
        public static void DrawSketch(Rectangle area, Graphics g, Sketch sketch, float scale, bool printing)
        {
            GraphicsState state = g.Save();
            g.SetClip(area);
            g.TranslateTransform(area.X + area.Width / 2f, area.Y + area.Height / 2f);
            g.ScaleTransform(scale, scale);
            sketch.Draw(g, scale, printing);
            g.Restore(state);
        }
    }
}
