using System.Drawing;
using System.Drawing.Drawing2D;
using PriveNex.Printing;

namespace PriveNex
{
    /// <summary>
    /// Draws sketches onto pages and pictures.
    /// </summary>
    public static class Frame
    {
        /// <summary>
        /// Space round the sketch and between the sketch and the table, in page units.
        /// </summary>
        private const int Margin = 10;

        /// <summary>
        /// Draws a page of width by height: the sketch fitted above its area summary table
        /// (ApplicationSettings.PrintAreaSummary). With ApplicationSettings.PrintBreakdownPage
        /// the sketch is drawn with its area breakdown, which the table lists. The sketch's grid
        /// lines are turned off.
        /// </summary>
        public static void Display(Sketch sketch, int width, int height, Graphics g)
        {
            sketch.GridLines = false;
            g.FillRectangle(Brushes.White, 0, 0, width, height);
            AreaSummaryTable table = new AreaSummaryTable(sketch, g, width - 2 * Margin);
            int tableHeight = (int)System.Math.Ceiling(table.Height);
            Rectangle area = new Rectangle(Margin, Margin, width - 2 * Margin, height - 2 * Margin - (tableHeight > 0 ? tableHeight + Margin : 0));
            Sketch drawn = table.Breakdown != null ? table.Breakdown.Sketch : sketch;
            RectangleF bounds = drawn.Bounds;
            if (bounds.Width > 0 && bounds.Height > 0 && area.Width > 0 && area.Height > 0)
            {
                DrawSketch(area, g, drawn, System.Math.Min(area.Width / bounds.Width, area.Height / bounds.Height), true);
            }
            table.Print(Margin, height - Margin - tableHeight);
        }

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
