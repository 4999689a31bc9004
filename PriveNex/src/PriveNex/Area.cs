using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using PriveNex.Custom;
using PriveNex.UOMs;

namespace PriveNex
{
    /// <summary>
    /// A room: a chain of walls (Lines) that, once closed, encloses an area. It keeps its Lines
    /// in a LineList, shows its name and size in two labels and fills itself with its colours.
    /// Size is in square pixels, the arcs of its walls and its Multiplier included; Perimeter is in
    /// pixels. The units turn them into text.
    /// </summary>
    [Serializable]
    public partial class Area : SketchObject, ICloneable, IRotatable, IColorFormattable, IArea
    {
        private LineList lines = new LineList();
        private Label nameLabel;
        private Label dimensionLabel;
        private Line lineTemplate;
        private int areaID = 0;
        private string name = null;
        private float multiplier = 1;
        private bool livingArea = true;
        private UOM sizeUOM = null;
        private float rotation = 0;
        private bool rotating = false;
        private VerticalList verticalList = new VerticalList();

        internal Color fillColor = Color.FromArgb(60, 135, 206, 235);
        internal Color fillColorB = Color.White;
        internal HatchStyle oHatchStyle = HatchStyle.BackwardDiagonal;
        internal bool lHatch = false;
        internal bool templateHasBeenInitialized = false;

        /// <summary>
        /// False while the labels still follow the middle of the area. They are placed there once
        /// more when it closes (or, for a shape a tool drags out closed, when its drawing ends),
        /// and stay where they are after that.
        /// </summary>
        [NonSerialized]
        private bool labelsPlaced = false;
        [NonSerialized]
        private bool updating = false;

        #region Constructors

        public Area(Sketch parent)
        {
            StartConstructor();
            Init();
            if (parent != null)
            {
                Parent = parent;
            }
            EndConstructor();
        }

        /// <summary>
        /// Copies the walls, joins, labels and settings of another area into a new one on parent.
        /// </summary>
        public Area(Sketch parent, Area copy)
        {
            StartConstructor();
            Init();
            CopyTemplate(copy);
            areaID = copy.areaID;
            rotation = copy.rotation;
            templateHasBeenInitialized = copy.templateHasBeenInitialized;
            LineList.CopyLines(copy, this);
            CopyLabel(copy.nameLabel, nameLabel);
            CopyLabel(copy.dimensionLabel, dimensionLabel);
            labelsPlaced = true;
            if (parent != null)
            {
                Parent = parent;
            }
            EndConstructor();
            UpdateStatistics();
        }

        public Area(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        private void Init()
        {
            nameLabel = new Label(this);
            nameLabel.Font = new Font("Arial", 9, FontStyle.Bold);
            dimensionLabel = new Label(this);
            lineTemplate = new Line(PointF.Empty);
        }

        private static void CopyLabel(Label source, Label target)
        {
            target.Font = source.Font;
            target.FontColor = source.FontColor;
            target.Rotation = source.Rotation;
            target.Location = source.Location;
            target.Visible = source.Visible;
        }

        /// <summary>
        /// Takes over the name, kind, unit, colours and wall settings of another area.
        /// </summary>
        private void CopyTemplate(Area source)
        {
            name = source.name;
            multiplier = source.multiplier;
            livingArea = source.livingArea;
            sizeUOM = source.sizeUOM;
            fillColor = source.fillColor;
            fillColorB = source.fillColorB;
            oHatchStyle = source.oHatchStyle;
            lHatch = source.lHatch;
            lineTemplate = new Line(null, source.lineTemplate);
            verticalList = new VerticalList(source.verticalList);
        }

        #endregion

        #region Walls

        public LineList Lines
        {
            get { return lines; }
        }

        /// <summary>
        /// The settings new walls of this area start with.
        /// </summary>
        public Line LineTemplate
        {
            get { return lineTemplate; }
            set { lineTemplate = value; }
        }

        /// <summary>
        /// The wall whose Start is free; for a closed area, the first wall.
        /// </summary>
        public Line StartingLine
        {
            get
            {
                foreach (Line line in lines)
                {
                    if (line.Start.ConnectedPoint == null)
                        return line;
                }
                return lines.Count > 0 ? lines[0] : null;
            }
        }

        /// <summary>
        /// The last wall of the chain from StartingLine: the one whose End is free, or, for a
        /// closed area, the one that ends on StartingLine's Start.
        /// </summary>
        public Line EndingLine
        {
            get
            {
                Line[] ordered = GetLinesInOrder();
                return ordered.Length > 0 ? ordered[ordered.Length - 1] : null;
            }
        }

        public Point StartPoint
        {
            get { return StartingLine == null ? null : StartingLine.Start; }
        }

        public Point EndPoint
        {
            get { return EndingLine == null ? null : EndingLine.End; }
        }

        /// <summary>
        /// The walls from StartingLine along the joins, each End leading to the next Start.
        /// </summary>
        public Line[] GetLinesInOrder()
        {
            List<Line> ordered = new List<Line>();
            Line line = StartingLine;
            while (line != null && !ordered.Contains(line) && lines.Contains(line))
            {
                ordered.Add(line);
                line = line.End.ConnectedPoint == null ? null : line.End.ConnectedPoint.ParentLine;
            }
            foreach (Line other in lines)
            {
                if (!ordered.Contains(other))
                    ordered.Add(other);
            }
            return ordered.ToArray();
        }

        /// <summary>
        /// True when the walls form a closed loop: every end is joined.
        /// </summary>
        public bool Continuous
        {
            get
            {
                if (lines.Count == 0) return false;
                foreach (Line line in lines)
                {
                    if (line.Start.ConnectedPoint == null || line.End.ConnectedPoint == null)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Closes the area with a wall from its free end back to its free start.
        /// </summary>
        public void CompleteArea()
        {
            CompleteArea(EndPoint);
        }

        /// <summary>
        /// Closes the area with a wall from the free end from to the other free end.
        /// </summary>
        public void CompleteArea(Point from)
        {
            if (Continuous || from == null) return;
            Point to = from == StartPoint ? EndPoint : StartPoint;
            new Line(this, from, to);
            templateHasBeenInitialized = true;
            UpdateStatistics();
        }

        /// <summary>
        /// Removes walls of no length, such as the one a click without a drag leaves; walls on
        /// both sides of a removed one are joined to each other.
        /// </summary>
        public void CheckForZeroLengthLines()
        {
            foreach (Line line in new List<Line>(lines))
            {
                if (line.Length < 0.001f && line.ArcHeight == 0)
                {
                    Point before = line.Start.ConnectedPoint;
                    Point after = line.End.ConnectedPoint;
                    line.Delete();
                    if (before != null && after != null)
                    {
                        before.ConnectedPoint = after;
                    }
                }
            }
        }

        internal override void ControlAdded(SketchObject sender)
        {
            base.ControlAdded(sender);
            if (sender is Line && !lines.Contains((Line)sender))
            {
                lines.Add((Line)sender);
            }
        }

        /// <summary>
        /// An area whose last wall left it, for example to a merged area, is removed.
        /// </summary>
        internal override void ControlRemoved(SketchObject sender)
        {
            base.ControlRemoved(sender);
            if (sender is Line)
            {
                lines.Remove((Line)sender);
                if (lines.Count == 0 && !Deserializing && Parent != null)
                {
                    Delete();
                }
            }
        }

        #endregion

        #region Measures

        public int AreaID
        {
            get { return areaID; }
            internal set { areaID = value; }
        }

        public string Name
        {
            get { return name ?? "Area " + areaID; }
            set
            {
                name = value;
                UpdateStatistics();
            }
        }

        /// <summary>
        /// Factor the size is counted with, for example 0.5 for a space counted at half.
        /// </summary>
        public float Multiplier
        {
            get { return multiplier; }
            set
            {
                multiplier = value;
                UpdateStatistics();
            }
        }

        public bool LivingArea
        {
            get { return livingArea; }
            set { livingArea = value; }
        }

        public VerticalList VerticalList
        {
            get { return verticalList; }
            set { verticalList = value; }
        }

        /// <summary>
        /// The outline as points along the walls in order, arcs included.
        /// </summary>
        private List<PointF> GetOutline()
        {
            List<PointF> outline = new List<PointF>();
            foreach (Line line in GetLinesInOrder())
            {
                PointF[] curve = line.GetCurvePoints();
                for (int i = 0; i < curve.Length - 1; i++)
                {
                    outline.Add(curve[i]);
                }
            }
            Point end = EndPoint;
            if (end != null && !Continuous)
            {
                outline.Add(end.Location);
            }
            return outline;
        }

        /// <summary>
        /// Shoelace area of the wall corners plus the arcs' segments, positive when the walls run
        /// clockwise on screen.
        /// </summary>
        private double SignedSize()
        {
            Line[] ordered = GetLinesInOrder();
            List<PointF> corners = new List<PointF>();
            double arcs = 0;
            foreach (Line line in ordered)
            {
                corners.Add(line.Start.Location);
                arcs += line.ArcSegmentArea;
            }
            if (ordered.Length > 0 && !Continuous)
            {
                corners.Add(ordered[ordered.Length - 1].End.Location);
            }
            return Polygon.Decomposition.Polygon.SignedAreaOf(corners) + arcs;
        }

        public bool IsClockWise
        {
            get { return SignedSize() > 0; }
        }

        /// <summary>
        /// Enclosed area in square pixels times the Multiplier.
        /// </summary>
        public float Size
        {
            get { return (float)System.Math.Abs(SignedSize()) * multiplier; }
        }

        /// <summary>
        /// Length of all walls in pixels, along their arcs.
        /// </summary>
        public float Perimeter
        {
            get
            {
                float perimeter = 0;
                foreach (Line line in lines)
                {
                    perimeter += line.CurveLength;
                }
                return perimeter;
            }
        }

        /// <summary>
        /// The sketch's unit, or the user's default unit for an area outside a sketch.
        /// </summary>
        public UOM PerimeterUOM
        {
            get
            {
                Sketch sketch = ParentSketch;
                return sketch != null ? sketch.UOM : ApplicationSettings.UOM;
            }
        }

        /// <summary>
        /// The unit the size is shown in: the sketch's unit unless set, for example to Acres.
        /// </summary>
        public UOM SizeUOM
        {
            get { return sizeUOM ?? PerimeterUOM; }
            set
            {
                sizeUOM = value;
                UpdateStatistics();
            }
        }

        public string AreaSizeText
        {
            get { return SizeUOM.AreaMeasure(Size, ApplicationSettings.Rounding); }
        }

        /// <summary>
        /// The box around all walls, arcs included.
        /// </summary>
        public RectangleF PointBounds
        {
            get
            {
                List<PointF> outline = GetOutline();
                return outline.Count == 0 ? RectangleF.Empty : Line.BoundsOf(outline.ToArray());
            }
        }

        public PointF GetCenterPoint()
        {
            return Math.RectangleCenter(PointBounds);
        }

        #endregion

        #region Labels

        public Label NameLabel
        {
            get { return nameLabel; }
        }

        public Label DimensionLabel
        {
            get { return dimensionLabel; }
        }

        /// <summary>
        /// Shows the name and size once the area is closed, and keeps the labels in its middle
        /// until then.
        /// </summary>
        public void UpdateStatistics()
        {
            // While a file is read, a join may reach an area not built yet; it is brought up to
            // date once read.
            if (updating || Deserializing || nameLabel == null || dimensionLabel == null || InConstructor) return;
            updating = true;
            try
            {
                bool closed = Continuous;
                nameLabel.Text = closed ? Name : "";
                dimensionLabel.Text = closed ? AreaSizeText : "";
                if (!labelsPlaced || !closed || InUndoTransaction)
                {
                    PointF center = GetCenterPoint();
                    nameLabel.Location = new PointF(center.X, center.Y - nameLabel.Height / 2);
                    dimensionLabel.Location = new PointF(center.X, center.Y + dimensionLabel.Height / 2);
                    labelsPlaced = closed;
                }
            }
            finally
            {
                updating = false;
            }
        }

        internal override void OnModified(SketchModifiedEventArgs e)
        {
            UpdateStatistics();
            base.OnModified(e);
        }

        public void MakeDimensionLabelsHorizontal(object sender, System.EventArgs e)
        {
            foreach (Line line in lines)
            {
                line.dimensionLabel.Rotation = 0;
            }
        }

        public void MakeDimensionLabelsVertical(object sender, System.EventArgs e)
        {
            foreach (Line line in lines)
            {
                line.dimensionLabel.Rotation = 90;
            }
        }

        #endregion

        #region Look

        public Color ForeColor
        {
            get { return fillColor; }
            set
            {
                fillColor = value;
                Invalidate();
            }
        }

        public Color BackColor
        {
            get { return fillColorB; }
            set
            {
                fillColorB = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A copy holding this area's name, kind, unit, colours and wall settings; setting it
        /// gives this area those of another.
        /// </summary>
        [Browsable(false)]
        public Area Template
        {
            get
            {
                Area template = new Area((Sketch)null);
                template.CopyTemplate(this);
                return template;
            }
            set
            {
                if (value != null)
                {
                    CopyTemplate(value);
                    Invalidate();
                }
                templateHasBeenInitialized = true;
                UpdateStatistics();
            }
        }

        private GraphicsPath GetOutlinePath()
        {
            GraphicsPath path = new GraphicsPath();
            List<PointF> outline = GetOutline();
            if (outline.Count > 2)
            {
                path.AddPolygon(outline.ToArray());
            }
            return path;
        }

        internal override bool HitTest(PointF p)
        {
            if (!Continuous) return false;
            using (GraphicsPath path = GetOutlinePath())
            {
                return path.IsVisible(p);
            }
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            if (Continuous)
            {
                using (GraphicsPath path = GetOutlinePath())
                {
                    if (ApplicationSettings.ShowShading)
                    {
                        CustomCode custom = CustomCode.GetCustomCode();
                        Brush brush = custom.GetCustomHatch2(this)
                            ? (Brush)new HatchBrush(custom.GetCustomHatch(this), custom.GetCustomFillColor1(this), custom.GetCustomFillColor2(this))
                            : new SolidBrush(custom.GetCustomFillColor1(this));
                        using (brush)
                        {
                            e.Graphics.FillPath(brush, path);
                        }
                    }
                    if (Selected && !e.Printing)
                    {
                        using (Pen pen = new Pen(Constants.DefaultSelectedItemColor, 4 / GetMagnification()))
                        {
                            e.Graphics.DrawPath(pen, path);
                        }
                    }
                }
            }
            base.OnDraw(e);
        }

        #endregion

        #region Moving, turning and flipping

        /// <summary>
        /// Moves every corner once: each wall's Start, and its End only when nothing is joined to
        /// it, since joined ends follow their partner. Labels the user placed move along.
        /// </summary>
        private void TransformCorners(Matrix matrix)
        {
            bool placed = labelsPlaced;
            lock (this)
            {
                Invalidate();
                foreach (Line line in lines)
                {
                    line.Start.Location = Transform(matrix, line.Start.Location);
                    if (line.End.ConnectedPoint == null)
                    {
                        line.End.Location = Transform(matrix, line.End.Location);
                    }
                }
                if (placed)
                {
                    nameLabel.Location = Transform(matrix, nameLabel.Location);
                    dimensionLabel.Location = Transform(matrix, dimensionLabel.Location);
                }
                Invalidate();
            }
            UpdateStatistics();
        }

        private static PointF Transform(Matrix matrix, PointF p)
        {
            PointF[] points = new PointF[] { p };
            matrix.TransformPoints(points);
            return points[0];
        }

        public override void MoveBy(PointF p)
        {
            Matrix matrix = new Matrix();
            matrix.Translate(p.X, p.Y);
            TransformCorners(matrix);
        }

        /// <summary>
        /// Mirroring reverses the walls' turn, so each arc changes side to keep its bulge.
        /// </summary>
        private void Mirror(Matrix matrix)
        {
            TransformCorners(matrix);
            foreach (Line line in lines)
            {
                line.ArcHeight = -line.ArcHeight;
            }
        }

        [Browsable(false)]
        public float Rotation
        {
            get { return rotation; }
            set { RotateBy(Origin, value - rotation); }
        }

        [Browsable(false)]
        public bool Rotating
        {
            get { return rotating; }
            set { rotating = value; }
        }

        [Browsable(false)]
        public float RotatorHeight
        {
            get { return PointBounds.Height / 2 + 20; }
        }

        [Browsable(false)]
        public PointF Origin
        {
            get { return Math.GetCenterOfPoints(GetPointsForCentering()); }
        }

        public void RotateBy(PointF origin, float degrees)
        {
            Matrix matrix = new Matrix();
            matrix.RotateAt(degrees, origin);
            TransformCorners(matrix);
            rotation += degrees;
        }

        /// <summary>
        /// Mirrors across the horizontal line through the centre (the area's own by default).
        /// </summary>
        public void FlipHorizontally(PointF? centerPoint)
        {
            float y = centerPoint.HasValue ? centerPoint.Value.Y : Origin.Y;
            Mirror(new Matrix(1, 0, 0, -1, 0, 2 * y));
        }

        /// <summary>
        /// Mirrors across the vertical line through the centre (the area's own by default).
        /// </summary>
        public void FlipVertically(PointF? centerPoint)
        {
            float x = centerPoint.HasValue ? centerPoint.Value.X : Origin.X;
            Mirror(new Matrix(-1, 0, 0, 1, 2 * x, 0));
        }

        public PointF[] GetPointsForCentering()
        {
            List<PointF> points = new List<PointF>();
            foreach (Line line in lines)
            {
                points.Add(line.Start.Location);
                points.Add(line.End.Location);
            }
            return points.ToArray();
        }

        /// <summary>
        /// An area selected on its own gets a Rotator grip.
        /// </summary>
        internal override void OnSelectionChange(SketchObject sender, bool selected)
        {
            if (sender == this && selected && !InShape && ParentSketch != null && ParentSketch.Selection != null &&
                ParentSketch.Selection.Items.Count == 0 && lines.Count > 0)
            {
                new Rotator(this);
            }
            base.OnSelectionChange(sender, selected);
        }

        #endregion

        public object Clone()
        {
            return new Area((Sketch)null, this);
        }

        #region Serialization

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Lines", lines, typeof(LineList));
            info.AddValue("NameLabel", nameLabel, typeof(Label));
            info.AddValue("DimensionLabel", dimensionLabel, typeof(Label));
            info.AddValue("LineTemplate", lineTemplate, typeof(Line));
            info.AddValue("AreaID", areaID);
            info.AddValue("Name", name);
            info.AddValue("Multiplier", multiplier);
            info.AddValue("LivingArea", livingArea);
            info.AddValue("SizeUOM", sizeUOM, typeof(UOM));
            info.AddValue("Rotation", rotation);
            info.AddValue("VerticalList", verticalList, typeof(VerticalList));
            info.AddValue("FillColor", fillColor);
            info.AddValue("FillColorB", fillColorB);
            info.AddValue("HatchStyle", oHatchStyle);
            info.AddValue("Hatch", lHatch);
            info.AddValue("TemplateInitialized", templateHasBeenInitialized);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            lines = (LineList)info.GetValue("Lines", typeof(LineList));
            nameLabel = (Label)info.GetValue("NameLabel", typeof(Label));
            dimensionLabel = (Label)info.GetValue("DimensionLabel", typeof(Label));
            lineTemplate = (Line)info.GetValue("LineTemplate", typeof(Line));
            areaID = info.GetInt32("AreaID");
            name = info.GetString("Name");
            multiplier = info.GetSingle("Multiplier");
            livingArea = info.GetBoolean("LivingArea");
            sizeUOM = (UOM)info.GetValue("SizeUOM", typeof(UOM));
            rotation = info.GetSingle("Rotation");
            verticalList = (VerticalList)info.GetValue("VerticalList", typeof(VerticalList));
            fillColor = (Color)info.GetValue("FillColor", typeof(Color));
            fillColorB = (Color)info.GetValue("FillColorB", typeof(Color));
            oHatchStyle = (HatchStyle)info.GetValue("HatchStyle", typeof(HatchStyle));
            lHatch = info.GetBoolean("Hatch");
            templateHasBeenInitialized = info.GetBoolean("TemplateInitialized");
            labelsPlaced = true;
            base.Deserialize(info, context);
        }

        #endregion
    }
}
