/*
 * Turns the strokes of an ink collector into lists of sketch points and keeps them with a centre,
 * width and colour. Moving, turning and flipping all go through Transform, which changes the point
 * arrays in place, moves the centre with them, repaints and calls Modify. Hit testing measures to
 * each segment of each stroke, with a margin given in screen pixels. The copy made by Clone clones
 * each stroke array, so changing one drawing's points leaves the other's alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Microsoft.Ink;

namespace PriveNex
{
    /// <summary>
    /// A free-hand drawing: the strokes of an ink collector, copied into sketch coordinates and
    /// kept as lists of points.
    /// </summary>
    [Serializable]
    public class InkObject : SketchObject, ICloneable, IRotatable
    {
        /// <summary>
        /// Extra reach in screen pixels for hits and bounds; divided by the magnification to get
        /// sketch units.
        /// </summary>
        private const float HitPixels = 5f;

        /// <summary>
        /// Each array is one stroke in drawing order; the constructor never adds an empty one.
        /// </summary>
        private List<PointF[]> strokes = new List<PointF[]>();
        private float width = 1.5f;
        private Color color = Color.Black;
        /// <summary>
        /// Running total of turns in degrees; the points already hold the result.
        /// </summary>
        private float rotation = 0;
        private bool rotating = false;
        /// <summary>
        /// The middle of the drawing as made; it moves, turns and flips with the strokes, so the
        /// drawing turns about the same point.
        /// </summary>
        private PointF center = PointF.Empty;

        /// <summary>
        /// Copies the collector's strokes onto the pad's sketch.
        /// </summary>
        public InkObject(InkCollector collector, SketchPad sketchPad)
        {
            StartConstructor();
            // Each ink point goes from ink space to pad pixels through the collector's renderer,
            // then from pad pixels to sketch coordinates.
            foreach (Stroke stroke in collector.Ink.Strokes)
            {
                System.Drawing.Point[] inkPoints = stroke.GetPoints();
                PointF[] points = new PointF[inkPoints.Length];
                for (int i = 0; i < inkPoints.Length; i++)
                {
                    System.Drawing.Point pixel = inkPoints[i];
                    collector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(sketchPad.Handle), ref pixel);
                    points[i] = sketchPad.SketchPadPointToSketchPoint(pixel);
                }
                // Strokes with no points are dropped, so every stored stroke has at least one
                // point.
                if (points.Length > 0)
                {
                    strokes.Add(points);
                }
            }
            // With no strokes the centre stays at PointF.Empty.
            if (strokes.Count > 0)
            {
                // Centre of the bounding box of all points, not their average. Example: points
                // spanning x 0 to 40 and y 10 to 30 give (20, 20).
                center = Math.RectangleCenter(Line.BoundsOf(AllPoints()));
            }
            Parent = sketchPad.Document;
            EndConstructor();
        }

        private InkObject(InkObject copy)
        {
            StartConstructor();
            foreach (PointF[] stroke in copy.strokes)
            {
                // Cloned because Transform changes arrays in place; sharing them would move the
                // original along with the copy.
                strokes.Add((PointF[])stroke.Clone());
            }
            width = copy.width;
            color = copy.color;
            // Rotation and centre are carried over too, so the copy turns about the same point;
            // Parent is not set here.
            rotation = copy.rotation;
            center = copy.center;
            EndConstructor();
        }

        public InkObject(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private PointF[] AllPoints()
        {
            List<PointF> all = new List<PointF>();
            foreach (PointF[] stroke in strokes)
            {
                all.AddRange(stroke);
            }
            return all.ToArray();
        }

        internal override RectangleF Bounds
        {
            get
            {
                // Empty while loading, when hidden, or with no strokes.
                if (Deserializing || !Visible || strokes.Count == 0) return RectangleF.Empty;
                RectangleF bounds = Line.BoundsOf(AllPoints());
                // The hit margin plus the full width. Example: magnification 1 and width 1.5 give
                // 5 + 1.5 = 6.5 units on each side.
                float margin = HitPixels / GetMagnification() + width;
                bounds.Inflate(margin, margin);
                return bounds;
            }
        }

        internal override bool HitTest(PointF p)
        {
            // Example: at magnification 2 and width 1.5 the tolerance is 2.5 + 0.75 = 3.25 sketch
            // units.
            float tolerance = HitPixels / GetMagnification() + width / 2;
            foreach (PointF[] stroke in strokes)
            {
                for (int i = 0; i < stroke.Length; i++)
                {
                    PointF a = stroke[i];
                    // At the last index b equals a; the Distance test still catches a point near
                    // it, which also covers strokes of a single point.
                    PointF b = stroke[System.Math.Min(i + 1, stroke.Length - 1)];
                    if (Math.CroppedDistanceToLine(p, a, b) <= tolerance || Math.Distance(p, a) <= tolerance)
                        return true;
                }
            }
            return false;
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            using (Pen pen = new Pen(color, width))
            using (Pen highlight = new Pen(Constants.DefaultSelectedItemColor, width + 4 / GetMagnification()))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                foreach (PointF[] stroke in strokes)
                {
                    // DrawLines needs at least two points, so one-point strokes are not drawn,
                    // though they can still be hit.
                    if (stroke.Length < 2) continue;
                    if (Selected && !e.Printing)
                    {
                        // When selected on screen, the wider highlight goes under each stroke
                        // before the ink itself.
                        e.Graphics.DrawLines(highlight, stroke);
                    }
                    e.Graphics.DrawLines(pen, stroke);
                }
            }
            base.OnDraw(e);
        }

        private void Transform(Matrix matrix)
        {
            // The point arrays and centre change together under the lock; repainting before and
            // after covers both the old and the new place.
            lock (this)
            {
                Invalidate();
                foreach (PointF[] stroke in strokes)
                {
                    // TransformPoints writes the new values back into each stroke array.
                    matrix.TransformPoints(stroke);
                }
                // TransformPoints takes an array, so the centre goes through a one-element array.
                PointF[] middle = new PointF[] { center };
                matrix.TransformPoints(middle);
                center = middle[0];
                Invalidate();
            }
            // Turns and flips are recorded as "Moved Ink" as well.
            Modify("Moved Ink");
        }

        public override void MoveBy(PointF p)
        {
            Matrix matrix = new Matrix();
            // A pure translation; the centre moves by p too.
            matrix.Translate(p.X, p.Y);
            Transform(matrix);
        }

        #region IRotatable

        public float Rotation
        {
            get { return rotation; }
            // Turns by the difference about the centre. Example: from 45, setting 0 turns by -45.
            set { RotateBy(Origin, value - rotation); }
        }

        public bool Rotating
        {
            get { return rotating; }
            set { rotating = value; }
        }

        public float RotatorHeight
        {
            // Uses Bounds, margin included, so the grip sits 20 units beyond half that height; an
            // empty Bounds, as for a hidden drawing, gives 20.
            get { return Bounds.Height / 2 + 20; }
        }

        public PointF Origin
        {
            // The stored centre rather than the middle of the current bounds, so repeated turns
            // keep the same pivot.
            get { return center; }
        }

        public void RotateBy(PointF origin, float degrees)
        {
            Matrix matrix = new Matrix();
            matrix.RotateAt(degrees, origin);
            Transform(matrix);
            // Added after the points have been turned.
            rotation += degrees;
        }

        public void FlipHorizontally(PointF? centerPoint)
        {
            float y = centerPoint.HasValue ? centerPoint.Value.Y : Origin.Y;
            // Maps each y to 2 * y minus the old y, mirroring across the horizontal line at y:
            // about y = 10, a point at y = 4 goes to 16.
            Transform(new Matrix(1, 0, 0, -1, 0, 2 * y));
        }

        public void FlipVertically(PointF? centerPoint)
        {
            float x = centerPoint.HasValue ? centerPoint.Value.X : Origin.X;
            // Maps each x to 2 * x minus the old x, mirroring across the vertical line at x.
            Transform(new Matrix(-1, 0, 0, 1, 2 * x, 0));
        }

        public PointF[] GetPointsForCentering()
        {
            RectangleF bounds = Line.BoundsOf(AllPoints());
            // The two corners of the points' bounding box, without the hit margin.
            return new PointF[] { bounds.Location, new PointF(bounds.Right, bounds.Bottom) };
        }

        #endregion

        public object Clone()
        {
            return new InkObject(this);
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            // The list goes out as a jagged array and comes back into a new list, under the same
            // key in both methods.
            info.AddValue("Strokes", strokes.ToArray(), typeof(PointF[][]));
            info.AddValue("Width", width);
            info.AddValue("Color", color);
            info.AddValue("Rotation", rotation);
            info.AddValue("Center", center);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            strokes = new List<PointF[]>((PointF[][])info.GetValue("Strokes", typeof(PointF[][])));
            width = info.GetSingle("Width");
            color = (Color)info.GetValue("Color", typeof(Color));
            rotation = info.GetSingle("Rotation");
            // The centre is read back rather than worked out again, so a turned drawing keeps its
            // pivot.
            center = (PointF)info.GetValue("Center", typeof(PointF));
            base.Deserialize(info, context);
        }
    }
}
