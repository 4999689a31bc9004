/*
 * Keeps an interior wall as two snapping handles that are its children, so dragging an end,
 * moving, turning and flipping all become handle location changes. Each change runs
 * HandleLocationChanged, which repaints both the region drawn last time and the new one. Hit
 * testing and bounds add a margin given in screen pixels, which is divided by the magnification to
 * get sketch units, plus the pen width. Serialize and Deserialize use matching keys, and
 * Deserialize attaches the repaint handler to the handles again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace PriveNex
{
    /// <summary>
    /// An interior wall: a straight line between two handles, on the sketch but outside any area,
    /// so it counts in no size or perimeter.
    /// </summary>
    [Serializable]
    public class FreeformLine : SketchObject, ICloneable, IRotatable
    {
        /// <summary>
        /// Extra reach, in screen pixels, for hitting and repainting the wall; it is divided by the
        /// magnification to get sketch units.
        /// </summary>
        private const float HitPixels = 5f;

        private SnappingHandle start;
        private SnappingHandle end;
        /// <summary>
        /// Pen width in sketch units; it also widens the hit and bounds margins.
        /// </summary>
        private float width = 1.5f;
        private Color color = Color.DimGray;
        private bool rotating = false;
        /// <summary>
        /// Running total of the turns made through RotateBy, in degrees; the handles already hold
        /// the turned positions.
        /// </summary>
        private float rotation = 0;
        /// <summary>
        /// Region covered when last drawn or moved; kept so a handle move can repaint where the
        /// wall was as well as where it is now.
        /// </summary>
        [NonSerialized]
        private RectangleF lastBounds = RectangleF.Empty;

        /// <summary>
        /// A wall of no length at start; the wall tool selects End and drags it.
        /// </summary>
        public FreeformLine(Sketch parent, PointF start)
        {
            StartConstructor();
            // Both ends start at the same point, so the wall has zero length until End is moved.
            Init(start, start);
            Parent = parent;
            EndConstructor();
        }

        /// <summary>
        /// Used by Clone: copies the ends, width and colour; Parent is not set here, and the copy's
        /// rotation starts at 0.
        /// </summary>
        private FreeformLine(FreeformLine copy)
        {
            StartConstructor();
            Init(copy.start.Location, copy.end.Location);
            width = copy.width;
            color = copy.color;
            EndConstructor();
        }

        public FreeformLine(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private void Init(PointF startLocation, PointF endLocation)
        {
            // Each handle is given this wall as its parent.
            start = new SnappingHandle(this, startLocation);
            end = new SnappingHandle(this, endLocation);
            HookHandles();
        }

        private void HookHandles()
        {
            start.LocationChanged += HandleLocationChanged;
            end.LocationChanged += HandleLocationChanged;
        }

        private void HandleLocationChanged(PointF location)
        {
            // The old region is repainted before lastBounds is overwritten, then the new region;
            // without the first call a shortened or moved wall would leave its old stroke on
            // screen.
            Invalidate(lastBounds);
            lastBounds = Bounds;
            Invalidate();
        }

        public SnappingHandle Start
        {
            get { return start; }
        }

        public SnappingHandle End
        {
            get { return end; }
        }

        public float Width
        {
            get { return width; }
            set
            {
                width = value;
                Invalidate();
            }
        }

        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Invalidate();
            }
        }

        public float Length
        {
            get { return Math.Distance(start.Location, end.Location); }
        }

        internal override RectangleF Bounds
        {
            get
            {
                if (Deserializing || !Visible) return RectangleF.Empty;
                RectangleF line = Line.BoundsOf(new PointF[] { start.Location, end.Location });
                // Example: at magnification 2 with width 1.5 the margin is 5 / 2 + 1.5 = 4 sketch
                // units on each side.
                float margin = HitPixels / GetMagnification() + width;
                line.Inflate(margin, margin);
                // base.Bounds covers the children, such as the two handles; when it is empty there
                // is nothing to add to the line's own box.
                RectangleF children = base.Bounds;
                return children == RectangleF.Empty ? line : RectangleF.Union(children, line);
            }
        }

        internal override bool HitTest(PointF p)
        {
            // Example: at magnification 1 and width 1.5, a point up to 5 + 0.75 = 5.75 units from
            // the segment hits the wall.
            return Math.CroppedDistanceToLine(p, start.Location, end.Location) <= HitPixels / GetMagnification() + width / 2;
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            if (Selected && !e.Printing)
            {
                // The highlight is 4 screen pixels wider than the wall and drawn first, so a
                // coloured border shows on each side; it is skipped when printing.
                using (Pen highlight = new Pen(Constants.DefaultSelectedItemColor, width + 4 / GetMagnification()))
                {
                    e.Graphics.DrawLine(highlight, start.Location, end.Location);
                }
            }
            using (Pen pen = new Pen(color, width))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                e.Graphics.DrawLine(pen, start.Location, end.Location);
            }
            // Recorded after drawing so the next handle move knows which region to clear.
            lastBounds = Bounds;
            base.OnDraw(e);
        }

        public override void MoveBy(PointF p)
        {
            // Each assignment fires LocationChanged, so the wall repaints once for each end.
            start.Location = Math.AddPoints(start.Location, p);
            end.Location = Math.AddPoints(end.Location, p);
        }

        #region IRotatable

        /// <summary>
        /// How far the wall has been turned, in degrees; setting it turns it about its middle.
        /// </summary>
        public float Rotation
        {
            get { return rotation; }
            // Turns by the difference from the current value. Example: at 30 degrees, setting 90
            // turns the ends 60 degrees about the midpoint.
            set { RotateBy(Origin, value - rotation); }
        }

        public bool Rotating
        {
            get { return rotating; }
            set { rotating = value; }
        }

        public float RotatorHeight
        {
            // Half the length reaches from the midpoint Origin to an end; 20 more puts the grip
            // past it. Example: a 100-unit wall gives 70.
            get { return Length / 2 + 20; }
        }

        public PointF Origin
        {
            get { return Math.Midpoint(start.Location, end.Location); }
        }

        public void RotateBy(PointF origin, float degrees)
        {
            Matrix matrix = new Matrix();
            // RotateAt turns about the given origin, which may be a group centre rather than this
            // wall's midpoint.
            matrix.RotateAt(degrees, origin);
            PointF[] points = new PointF[] { start.Location, end.Location };
            matrix.TransformPoints(points);
            start.Location = points[0];
            end.Location = points[1];
            rotation += degrees;
        }

        public void FlipHorizontally(PointF? centerPoint)
        {
            // Mirrors across the horizontal line at y: a y of 4 about y = 10 becomes 16. Without a
            // centre the midpoint's y is used, so the wall flips in place.
            float y = centerPoint.HasValue ? centerPoint.Value.Y : Origin.Y;
            start.Location = new PointF(start.Location.X, 2 * y - start.Location.Y);
            end.Location = new PointF(end.Location.X, 2 * y - end.Location.Y);
        }

        public void FlipVertically(PointF? centerPoint)
        {
            // Same as the horizontal flip, across the vertical line at x.
            float x = centerPoint.HasValue ? centerPoint.Value.X : Origin.X;
            start.Location = new PointF(2 * x - start.Location.X, start.Location.Y);
            end.Location = new PointF(2 * x - end.Location.X, end.Location.Y);
        }

        public PointF[] GetPointsForCentering()
        {
            // The two ends span the whole wall, so a group centre worked out from them covers all
            // of it.
            return new PointF[] { start.Location, end.Location };
        }

        #endregion

        public object Clone()
        {
            return new FreeformLine(this);
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Start", start, typeof(SnappingHandle));
            info.AddValue("End", end, typeof(SnappingHandle));
            info.AddValue("Width", width);
            info.AddValue("Color", color);
            info.AddValue("Rotation", rotation);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            start = (SnappingHandle)info.GetValue("Start", typeof(SnappingHandle));
            end = (SnappingHandle)info.GetValue("End", typeof(SnappingHandle));
            width = info.GetSingle("Width");
            color = (Color)info.GetValue("Color", typeof(Color));
            rotation = info.GetSingle("Rotation");
            // Attaches the repaint handler to the handles just read; without it, moving an end of
            // a loaded wall would not repaint it.
            HookHandles();
            base.Deserialize(info, context);
        }
    }
}
