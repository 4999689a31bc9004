/*
 * A serializable snapping handle for a ruler end: it draws a small dot, adds a red-outlined pulse
 * circle when selected or lined up with visual effects on, and then lets the base handle draw.
 * Clone copies only the location.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace PriveNex
{
    /// <summary>
    /// An end of a RiseAndRunRuler, drawn and dragged like a wall's point.
    /// </summary>
    [Serializable]
    public class RiseAndRunRulerPoint : SnappingHandle, ICloneable
    {
        private const float Width = 1f;

        public RiseAndRunRulerPoint()
        {
        }

        /// <summary>
        /// Only the base handle has saved state, so deserializing passes everything to
        /// SnappingHandle.
        /// </summary>
        public RiseAndRunRulerPoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            // Returning here also skips base.OnDraw, so nothing of the point shows inside a shape
            // or on paper.
            if (InShape || e.Printing)
                return;

            // With Width 1 the dot is 4 units across, from X - 2 to X + 2, centred on Location.
            e.Graphics.FillEllipse(new SolidBrush(Constants.PointColor), Location.X - Width * 2, Location.Y - Width * 2, Width * 4, Width * 4);
            float size = GetPulseSize();
            // Selection shows the circle even when visual effects are off; lining up shows it only
            // with a parent sketch whose VisualEffects is on.
            if ((drawLinedUpCircle && ParentSketch != null && ParentSketch.VisualEffects) || Selected)
            {
                e.Graphics.FillEllipse(new SolidBrush(Constants.LinedUpPointPulseColor), Location.X - size / 2, Location.Y - size / 2, size, size);
                // The pen narrows as GetMagnification grows: at 2 it is 0.5 units wide.
                e.Graphics.DrawEllipse(new Pen(Brushes.Red, 1 / GetMagnification()), Location.X - size / 2, Location.Y - size / 2, size, size);
            }
            base.OnDraw(e);
        }

        /// <summary>
        /// A copy at the same place, without a parent.
        /// </summary>
        public object Clone()
        {
            RiseAndRunRulerPoint copy = new RiseAndRunRulerPoint();
            // Selection, parent and snapping state are not copied.
            copy.Location = Location;
            return copy;
        }
    }
}
