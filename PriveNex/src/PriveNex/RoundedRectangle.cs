using System.Drawing.Drawing2D;

namespace PriveNex
{
    /// <summary>
    /// Outlines of rectangles with rounded corners.
    /// </summary>
    internal static class RoundedRectangle
    {
        /// <summary>
        /// The rectangle (x, y, width, height) with corners rounded to the radius.
        /// </summary>
        public static GraphicsPath Create(float x, float y, float width, float height, float radius)
        {
            float d = radius * 2;
            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, d, d, 180, 90);
            path.AddArc(x + width - d, y, d, d, 270, 90);
            path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
            path.AddArc(x, y + height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
