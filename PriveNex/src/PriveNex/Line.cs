using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using PriveNex.UOMs;

namespace PriveNex
{
    /// <summary>
    /// A wall: a child of an Area running from its Start to its End point, straight or bent into a
    /// circular arc of ArcHeight, with a dimension label showing its length.
    /// ArcHeight is the signed sagitta in pixels: a positive arc bulges to the left of the
    /// direction Start to End as seen on screen, which is outward for a clockwise area.
    /// Angles (AngleAsRadians, Slope) count counter-clockwise as seen on screen.
    /// </summary>
    [Serializable]
    public partial class Line : SketchObject, ICloneable
    {
        /// <summary>
        /// How far from the wall, in screen pixels, a click still hits it.
        /// </summary>
        private const float HitPixels = 5f;
        /// <summary>
        /// Number of straight pieces an arc is drawn and measured with.
        /// </summary>
        private const int ArcSegments = 48;

        private Point start;
        private Point end;
        internal Label dimensionLabel;
        private double arcHeight = 0;
        private float width = 2f;
        private Color color = Color.Black;
        private DashStyle dashStyle = DashStyle.Solid;
        [NonSerialized]
        private RectangleF lastBounds = RectangleF.Empty;

        #region Constructors

        /// <summary>
        /// A line of zero length at start, not in any area; AreaSketch uses it as a placeholder
        /// and Area as its wall template.
        /// </summary>
        public Line(PointF start)
        {
            StartConstructor();
            Init(start, start);
            EndConstructor();
        }

        /// <summary>
        /// A zero-length wall whose End is selected, ready to be dragged by the wall tool.
        /// </summary>
        public Line(Area area, PointF start)
            : this(area, start, start)
        {
            end.Select();
        }

        public Line(Area area, PointF start, PointF end)
        {
            StartConstructor();
            Init(start, end);
            if (area != null)
            {
                CopyStyle(area.LineTemplate);
                Parent = area;
            }
            EndConstructor();
            UpdateDimensionLabel();
        }

        /// <summary>
        /// AreaSketch's form of Line(Area, PointF, PointF).
        /// </summary>
        public Line(Area area, float x1, float y1, float x2, float y2)
            : this(area, new PointF(x1, y1), new PointF(x2, y2))
        {
        }

        /// <summary>
        /// A wall continuing from startPoint: its Start is placed on and joined to it. A wall of
        /// zero length is being drawn, so its End is selected for dragging.
        /// </summary>
        public Line(Area area, Point startPoint, PointF end)
            : this(area, startPoint.Location, end)
        {
            start.ConnectedPoint = startPoint;
            if (startPoint.Location == end)
            {
                this.end.Select();
            }
        }

        /// <summary>
        /// A wall joining two points, for example the one that closes an area.
        /// </summary>
        public Line(Area area, Point startPoint, Point endPoint)
            : this(area, startPoint.Location, endPoint.Location)
        {
            start.ConnectedPoint = startPoint;
            end.ConnectedPoint = endPoint;
        }

        /// <summary>
        /// Copies the shape, look and label of another wall, without its joins.
        /// </summary>
        public Line(Area area, Line copy)
        {
            StartConstructor();
            Init(copy.Start.Location, copy.End.Location);
            CopyStyle(copy);
            arcHeight = copy.arcHeight;
            dimensionLabel.Font = copy.dimensionLabel.Font;
            dimensionLabel.FontColor = copy.dimensionLabel.FontColor;
            if (area != null)
            {
                Parent = area;
            }
            EndConstructor();
            UpdateDimensionLabel();
            dimensionLabel.Rotation = copy.dimensionLabel.Rotation;
            dimensionLabel.Location = copy.dimensionLabel.Location;
        }

        public Line(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private void Init(PointF startLocation, PointF endLocation)
        {
            start = new Point(this, startLocation);
            end = new Point(this, endLocation);
            dimensionLabel = new Label(this);
            HookPoints();
        }

        private void HookPoints()
        {
            start.LocationChanged += PointLocationChanged;
            end.LocationChanged += PointLocationChanged;
        }

        private void CopyStyle(Line template)
        {
            if (template == null) return;
            width = template.width;
            color = template.color;
            dashStyle = template.dashStyle;
            dimensionLabel.Visible = template.DimensionLabelVisible;
        }

        #endregion

        #region Points and geometry

        public Point Start
        {
            get { return start; }
        }

        public Point End
        {
            get { return end; }
        }

        internal Area ParentArea
        {
            get { return Parent as Area; }
        }

        /// <summary>
        /// Straight distance from Start to End in pixels. Setting it moves End along the wall.
        /// </summary>
        public float Length
        {
            get { return Math.Distance(start.Location, end.Location); }
            set
            {
                end.Location = Math.PointAngleDistance(start.Location, (float)Math.RadiansToPoint(start.Location, end.Location), value);
            }
        }

        /// <summary>
        /// Signed sagitta of the arc in pixels; 0 is a straight wall.
        /// </summary>
        public double ArcHeight
        {
            get { return arcHeight; }
            set
            {
                if (value == arcHeight) return;
                lock (this)
                {
                    Invalidate();
                    arcHeight = value;
                    UpdateDimensionLabel();
                    Invalidate();
                }
                Modify("Arc Changed");
            }
        }

        /// <summary>
        /// Direction from Start to End, counter-clockwise on screen; a wall drawn downwards is -PI/2.
        /// </summary>
        public float AngleAsRadians
        {
            get { return -(float)Math.RadiansToPoint(start.Location, end.Location); }
        }

        public float AngleAsDegrees
        {
            get { return (float)Math.ConvertRadiansToDegrees(AngleAsRadians); }
        }

        /// <summary>
        /// Rise over run with Y counted upwards; infinite for a vertical wall.
        /// </summary>
        public double Slope
        {
            get { return -Math.Slope(start.Location, end.Location); }
        }

        public bool IsHorizontal()
        {
            return start.Location.Y == end.Location.Y;
        }

        public bool IsVertical()
        {
            return start.Location.X == end.Location.X;
        }

        /// <summary>
        /// True when End lies further along Y than Start, which is the way a walk from Start
        /// towards End steps Y.
        /// </summary>
        public bool IsUp()
        {
            return end.Location.Y > start.Location.Y;
        }

        public bool IsRight()
        {
            return end.Location.X > start.Location.X;
        }

        /// <summary>
        /// True when p lies inside the box spanned by Start and End (with a thousandth to spare).
        /// </summary>
        public bool IsPointWithinBoundsOfStartAndEnd(PointF p)
        {
            const float e = 0.001f;
            return p.X >= System.Math.Min(start.X, end.X) - e && p.X <= System.Math.Max(start.X, end.X) + e &&
                p.Y >= System.Math.Min(start.Y, end.Y) - e && p.Y <= System.Math.Max(start.Y, end.Y) + e;
        }

        /// <summary>
        /// Distance from p to the straight line through Start and End.
        /// </summary>
        public float DistanceToLine(PointF p)
        {
            return System.Math.Abs(Math.DistanceToLine(p, start.Location, end.Location));
        }

        /// <summary>
        /// Unit vector to the left of the direction Start to End as seen on screen: the side a
        /// positive arc bulges to.
        /// </summary>
        private PointF LeftNormal()
        {
            float length = Length;
            if (length == 0) return new PointF(0, -1);
            return new PointF((end.Y - start.Y) / length, -(end.X - start.X) / length);
        }

        /// <summary>
        /// The wall as points: Start and End for a straight wall, and points along the arc
        /// otherwise.
        /// </summary>
        internal PointF[] GetCurvePoints()
        {
            PointF s = start.Location;
            PointF e = end.Location;
            float chord = Length;
            if (arcHeight == 0 || chord == 0)
            {
                return new PointF[] { s, e };
            }
            double h = System.Math.Abs(arcHeight);
            double radius = (chord * chord / 4 + h * h) / (2 * h);
            double sweep = 4 * System.Math.Atan(2 * h / chord);
            PointF n = LeftNormal();
            float side = arcHeight > 0 ? 1 : -1;
            PointF mid = Math.Midpoint(s, e);
            PointF center = new PointF(mid.X + n.X * side * (float)(h - radius), mid.Y + n.Y * side * (float)(h - radius));
            double startAngle = System.Math.Atan2(s.Y - center.Y, s.X - center.X);
            PointF apex = new PointF(mid.X + n.X * side * (float)h, mid.Y + n.Y * side * (float)h);
            double apexAngle = System.Math.Atan2(apex.Y - center.Y, apex.X - center.X);
            double turn = apexAngle - startAngle;
            while (turn > System.Math.PI) turn -= 2 * System.Math.PI;
            while (turn <= -System.Math.PI) turn += 2 * System.Math.PI;
            double direction = turn >= 0 ? 1 : -1;

            PointF[] points = new PointF[ArcSegments + 1];
            for (int i = 0; i <= ArcSegments; i++)
            {
                double a = startAngle + direction * sweep * i / ArcSegments;
                points[i] = new PointF(center.X + (float)(radius * System.Math.Cos(a)), center.Y + (float)(radius * System.Math.Sin(a)));
            }
            points[0] = s;
            points[ArcSegments] = e;
            return points;
        }

        /// <summary>
        /// Length along the wall, the arc included.
        /// </summary>
        internal float CurveLength
        {
            get
            {
                float chord = Length;
                if (arcHeight == 0 || chord == 0) return chord;
                double h = System.Math.Abs(arcHeight);
                double radius = (chord * chord / 4 + h * h) / (2 * h);
                return (float)(radius * 4 * System.Math.Atan(2 * h / chord));
            }
        }

        /// <summary>
        /// Area between the arc and its chord, signed like ArcHeight: the area of a clockwise
        /// region grows by it.
        /// </summary>
        internal double ArcSegmentArea
        {
            get
            {
                float chord = Length;
                if (arcHeight == 0 || chord == 0) return 0;
                double h = System.Math.Abs(arcHeight);
                double radius = (chord * chord / 4 + h * h) / (2 * h);
                double sweep = 4 * System.Math.Atan(2 * h / chord);
                double segment = radius * radius * (sweep - System.Math.Sin(sweep)) / 2;
                return arcHeight > 0 ? segment : -segment;
            }
        }

        private static float DistanceToSegment(PointF p, PointF a, PointF b)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float lengthSquared = dx * dx + dy * dy;
            if (lengthSquared == 0) return Math.Distance(p, a);
            float t = ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / lengthSquared;
            t = System.Math.Max(0, System.Math.Min(1, t));
            return Math.Distance(p, new PointF(a.X + t * dx, a.Y + t * dy));
        }

        internal static RectangleF BoundsOf(PointF[] points)
        {
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            foreach (PointF p in points)
            {
                left = System.Math.Min(left, p.X);
                top = System.Math.Min(top, p.Y);
                right = System.Math.Max(right, p.X);
                bottom = System.Math.Max(bottom, p.Y);
            }
            return RectangleF.FromLTRB(left, top, right, bottom);
        }

        internal float DistanceToCurve(PointF p)
        {
            PointF[] points = GetCurvePoints();
            float best = float.MaxValue;
            for (int i = 1; i < points.Length; i++)
            {
                best = System.Math.Min(best, DistanceToSegment(p, points[i - 1], points[i]));
            }
            return best;
        }

        /// <summary>
        /// Reverses every wall of toSwitch's chain, so that joining it to reference makes an End
        /// meet a Start. The points keep their joins; only their roles swap.
        /// </summary>
        public void SwitchAround(Line toSwitch, Line reference)
        {
            List<Line> chain = new List<Line>();
            Stack<Line> toVisit = new Stack<Line>();
            toVisit.Push(toSwitch);
            while (toVisit.Count > 0)
            {
                Line line = toVisit.Pop();
                if (line == null || line == reference || chain.Contains(line)) continue;
                chain.Add(line);
                if (line.start.ConnectedPoint != null) toVisit.Push(line.start.ConnectedPoint.ParentLine);
                if (line.end.ConnectedPoint != null) toVisit.Push(line.end.ConnectedPoint.ParentLine);
            }
            foreach (Line line in chain)
            {
                line.Reverse();
            }
        }

        private void Reverse()
        {
            lock (this)
            {
                Invalidate();
                Point oldStart = start;
                start = end;
                end = oldStart;
                arcHeight = -arcHeight;
                UpdateDimensionLabel();
                Invalidate();
            }
        }

        #endregion

        #region Look

        /// <summary>
        /// Pen width in sketch units.
        /// </summary>
        public float Width
        {
            get { return width; }
            set
            {
                lock (this)
                {
                    Invalidate();
                    width = value;
                    Invalidate();
                }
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

        public DashStyle DashStyle
        {
            get { return dashStyle; }
            set
            {
                dashStyle = value;
                Invalidate();
            }
        }

        public bool DimensionLabelVisible
        {
            get { return dimensionLabel != null && dimensionLabel.Visible; }
            set
            {
                if (dimensionLabel != null)
                {
                    dimensionLabel.Visible = value;
                }
            }
        }

        /// <summary>
        /// The sketch's unit, or the user's default unit for a wall outside a sketch.
        /// </summary>
        public UOM UOM
        {
            get
            {
                Sketch sketch = ParentSketch;
                return sketch != null ? sketch.UOM : ApplicationSettings.UOM;
            }
        }

        #endregion

        #region Dimension label

        /// <summary>
        /// Puts the dimension label back beside the middle of the wall, on the outside of the area,
        /// along the wall and upright.
        /// </summary>
        public void ResetDimensionLabel()
        {
            UpdateDimensionLabel();
        }

        /// <summary>
        /// Refreshes the dimension label, for example after the unit changed.
        /// </summary>
        public void UpdateProperties()
        {
            UpdateDimensionLabel();
        }

        private void UpdateDimensionLabel()
        {
            if (dimensionLabel == null || start == null || end == null || InConstructor) return;
            dimensionLabel.Text = UOM.LengthMeasure(Length);

            float angle = AngleAsDegrees;
            float upright = -angle;
            while (upright >= 90) upright -= 180;
            while (upright < -90) upright += 180;
            dimensionLabel.Rotation = upright;

            PointF anchor = Math.Midpoint(start.Location, end.Location);
            if (arcHeight != 0)
            {
                PointF n = LeftNormal();
                anchor = new PointF(anchor.X + n.X * (float)arcHeight, anchor.Y + n.Y * (float)arcHeight);
            }
            Area area = ParentArea;
            bool clockwise = area == null || area.IsClockWise;
            float gap = dimensionLabel.Height / 2 + 2;
            dimensionLabel.OffsetAngleInDegrees = angle;
            dimensionLabel.OffsetLocationAdjustment = new PointF(0, clockwise ? -gap : gap);
            dimensionLabel.OffsetLocation = anchor;
        }

        private void PointLocationChanged(PointF location)
        {
            Invalidate(lastBounds);
            UpdateDimensionLabel();
            lastBounds = Bounds;
            Invalidate();
        }

        #endregion

        #region SketchObject

        internal override RectangleF Bounds
        {
            get
            {
                if (Deserializing || !Visible) return RectangleF.Empty;
                RectangleF bounds = base.Bounds;
                RectangleF curve = BoundsOf(GetCurvePoints());
                float margin = HitPixels / GetMagnification() + width;
                curve.Inflate(margin, margin);
                return bounds == RectangleF.Empty ? curve : RectangleF.Union(bounds, curve);
            }
        }

        internal override bool HitTest(PointF p)
        {
            return DistanceToCurve(p) <= HitPixels / GetMagnification() + width / 2;
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            PointF[] points = GetCurvePoints();
            if (Selected && !e.Printing)
            {
                using (Pen highlight = new Pen(Constants.DefaultSelectedItemColor, width + 4 / GetMagnification()))
                {
                    e.Graphics.DrawLines(highlight, points);
                }
            }
            using (Pen pen = new Pen(color, width))
            {
                pen.DashStyle = dashStyle;
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                e.Graphics.DrawLines(pen, points);
            }
            lastBounds = Bounds;
            base.OnDraw(e);
        }

        /// <summary>
        /// Moving the wall moves both its ends, and with them the walls joined to it.
        /// </summary>
        public override void MoveBy(PointF p)
        {
            start.MoveBy(p);
            end.MoveBy(p);
        }

        /// <summary>
        /// When the wall moves into another area, the walls joined to it follow, so joining a
        /// point of one area to another merges the two.
        /// </summary>
        protected override void OnParentChanged(SketchObject oldParent)
        {
            Area area = Parent as Area;
            if (area != null && oldParent is Area)
            {
                foreach (Point p in new Point[] { start, end })
                {
                    if (p.ConnectedPoint != null && p.ConnectedPoint.ParentLine != null && p.ConnectedPoint.ParentLine.Parent != area)
                    {
                        p.ConnectedPoint.ParentLine.Parent = area;
                    }
                }
            }
            base.OnParentChanged(oldParent);
        }

        /// <summary>
        /// A point moved or joined changes the label; the area then hears of it.
        /// </summary>
        internal override void OnModified(SketchModifiedEventArgs e)
        {
            if (e.Sender is Point && !Deserializing)
            {
                UpdateDimensionLabel();
            }
            base.OnModified(e);
        }

        /// <summary>
        /// The walls joined to this one let go of it first.
        /// </summary>
        public override void Delete()
        {
            start.ConnectedPoint = null;
            end.ConnectedPoint = null;
            base.Delete();
        }

        #endregion

        public object Clone()
        {
            return new Line(null, this);
        }

        #region Serialization

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Start", start, typeof(Point));
            info.AddValue("End", end, typeof(Point));
            info.AddValue("DimensionLabel", dimensionLabel, typeof(Label));
            info.AddValue("ArcHeight", arcHeight);
            info.AddValue("Width", width);
            info.AddValue("Color", color);
            info.AddValue("DashStyle", dashStyle);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            start = (Point)info.GetValue("Start", typeof(Point));
            end = (Point)info.GetValue("End", typeof(Point));
            dimensionLabel = (Label)info.GetValue("DimensionLabel", typeof(Label));
            arcHeight = info.GetDouble("ArcHeight");
            width = info.GetSingle("Width");
            color = (Color)info.GetValue("Color", typeof(Color));
            dashStyle = (DashStyle)info.GetValue("DashStyle", typeof(DashStyle));
            HookPoints();
            base.Deserialize(info, context);
        }

        #endregion
    }
}
