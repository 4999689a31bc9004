using System.Drawing;
using System.Drawing.Drawing2D;

namespace PriveNex
{
    /// <summary>
    /// Colours, limits and sentinels shared by the sketch objects.
    /// </summary>
    public static class Constants
    {
        public static readonly Color AngleColor = Color.DarkRed;
        public static readonly Color DefaultSelectedItemColor = Color.FromArgb(160, Color.DodgerBlue);
        public static readonly Color EndPointColor = Color.FromArgb(90, Color.LimeGreen);
        public static readonly Color LinedUpPointPulseColor = Color.FromArgb(90, Color.Red);
        public static readonly Color NoteColor = Color.LightYellow;
        public static readonly Color PointColor = Color.Black;

        /// <summary>
        /// "No point": compared with ==, so it is a finite value no drawing reaches.
        /// </summary>
        public static readonly PointF NullPoint = new PointF(float.MinValue, float.MinValue);

        public static readonly float MaxFontSize = 72f;
        public static readonly float MinFontSize = 4f;

        /// <summary>
        /// Fills the ellipse in rect fading from inner at the centre to outer at the rim, then
        /// outlines it with pen.
        /// </summary>
        public static void DrawCircleWithFade(Graphics g, RectangleF rect, Color inner, Color outer, Pen pen)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(rect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = inner;
                    brush.SurroundColors = new Color[] { outer };
                    g.FillPath(brush, path);
                }
            }
            g.DrawEllipse(pen, rect);
        }

        /// <summary>
        /// Descriptions passed to SketchObject.Modify that others test for.
        /// </summary>
        public static class ModifyConstants
        {
            public const string LABEL_FONT_CHANGED = "Label Font Changed";
            public const string OBJECT_VISIBILITY_CHANGED = "Object Visibility Changed";
        }
    }
}
