using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace PriveNex {
    /// <summary>
    /// This class is a simple straight line that measures the rise, the run
    /// or the full length between two points. It also has a label (with the
    /// measured length). The label is kept in the same place even when the
    /// line is moved (always between the 2 end points). There are also small
    /// caps on the ends of the line.
    /// </summary>
    [Serializable()]
    public class RiseAndRunLine : SketchObject, ICloneable {
        /// <summary>
        /// Null means this line has no label; CreateDimensionLabel, ClearDimensionLabel and
        /// ControlRemoving are the places that change it.
        /// </summary>
        private Label dimensionLabel = null;
        private RiseAndRunDirection direction = RiseAndRunDirection.Bottom;
        /// <summary>
        /// Each cap reaches capLength / 2 either side of its end point, so the default of 20 gives
        /// caps 10 out on each side.
        /// </summary>
        private float capLength = 20;
        /// <summary>
        /// Selection pen does not generally require dispose by user.
        /// It is initialized the first time a RiseAndRunLine is created.
        /// </summary>
        private static Pen selectedLinePen = new Pen(Constants.DefaultSelectedItemColor);
        /// <summary>
        /// These pens are static and shared by every RiseAndRunLine, so changing one recolours all
        /// lines.
        /// </summary>
        private static Pen linePen = new Pen(Color.Green);
        private static Brush capBrush = Brushes.LightGreen;
        private static Pen capPen = new Pen(Color.Green);
        private static Pen selectedCapPen = new Pen(Constants.DefaultSelectedItemColor);
        /// <summary>
        /// Seemed like an efficent way to ensure pens don't get recreated
        /// each time the form is drawn. The RiseAndRunLine.Draw should be the only
        /// one to make changes to the pens.
        /// </summary>
        private static bool staticVarsInitialized = false;
        private bool isLineClockwise = true; //this makes sure the arrow stays accurate even when points are rotated
        private Line measuringLine = null;              //a pointer to a line we are measuring, used with the "Snapping" feature
        private RiseAndRunRuler measuringRuler = null;  //a pointer to a ruler we are measuring, used with the "Snapping" feature
        private bool smartPositioning = true;
        public bool smartFlipping = false;
        public bool HideWhenRiseIsZero = false;
        public bool HideWhenRunIsZero = false;
        /// <summary>
        /// Distance in sketch units between the measured points and the drawn measuring line.
        /// </summary>
        private const int PADDING_FROM_LINE = 35;

        public RiseAndRunLine(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// This constructor creates a simple line
        /// </summary>
        /// <param name="parent">The object this line belongs to</param>
        public RiseAndRunLine(SketchObject parent) {
            // Runs its setup only on the first call, so every constructor can call it.
            InitStaticVariables();
            base.Parent = parent;
            CreateDimensionLabel();
        }

        /// <summary>
        /// This constructor is used by the clone function to create a new line.
        /// </summary>
        /// <param name="cloneObject">The line being cloned</param>
        public RiseAndRunLine(RiseAndRunLine cloneObject) {
            // Direction is copied after the label is made, and UpdateLabel then places the label
            // for the copied direction.
            InitStaticVariables();
            start = cloneObject.StartingPoint;
            end = cloneObject.EndingPoint;
            capLength = cloneObject.capLength;
            if (cloneObject.dimensionLabel != null)
                CreateDimensionLabel();
            direction = cloneObject.direction;
            UpdateLabel(WhatMoved.DontKnow);
        }

        private void CreateDimensionLabel() {
            // The null check makes repeated calls harmless; an existing label is kept as it is.
            if (dimensionLabel == null) {
                dimensionLabel = new Label(this);
                dimensionLabel.Parent = this;
                dimensionLabel.Font = new Font("Verdana", 8, FontStyle.Regular);
                UpdateLabel(WhatMoved.DontKnow);
            }
        }

        internal override void ControlRemoving(SketchObject obj) {
            // Drops the reference when the label is removed elsewhere, so ClearDimensionLabel will
            // not delete it a second time.
            if (obj == dimensionLabel) {
                dimensionLabel = null;
            }
        }

        private void ClearDimensionLabel() {
            if (dimensionLabel != null) {
                dimensionLabel.Delete();
                dimensionLabel = null;
            }
        }

        /// <summary>
        /// This function takes 2 points and a graphics object and draws a
        /// simple straight line between them, with caps across both ends and
        /// optionally arrow heads and angled caps.
        /// </summary>
        /// <param name="startingPoint"></param>
        /// <param name="endingPoint"></param>
        /// <param name="g"></param>
        /// <param name="drawArrowHeads"></param>
        /// <param name="drawAngledCapOnStart"></param>
        /// <param name="drawAngledCapOnEnd"></param>
        /// <param name="capLength"></param>
        /// <param name="drawSelected"></param>
        internal static void DrawLine(PointF startingPoint, PointF endingPoint, Graphics g,
            bool drawArrowHeads, bool drawAngledCapOnStart, bool drawAngledCapOnEnd,
            float capLength, bool drawSelected) {
            //don't draw if you don't have to
            if (startingPoint == endingPoint)
                return; //we are already where we want to be

            // Angle from start to end; equal points return above because that angle has no
            // meaning.
            float angleInDegrees = (float)Math.DegreesToPoint(startingPoint, endingPoint);

            //calculate the rest of the points needed for drawing the cap points
            Pen p;
            if (drawSelected) {
                p = selectedLinePen;
            }
            else {
                p = linePen;
            }
            g.DrawLine(p, startingPoint, endingPoint);

            PointF p1, p2;
            PointF[] capPoints;

            // Each arrow head is built pointing along +X from its end point and then rotated about
            // that point by the line angle. With capLength 20 the head is 20 long and 10 wide
            // (±5).
            if (drawArrowHeads) {
                Matrix m = new Matrix();
                m.RotateAt(angleInDegrees,startingPoint);
                GraphicsPath path = new GraphicsPath();
                p1 = new PointF(startingPoint.X + capLength, startingPoint.Y - capLength / 4);
                p2 = new PointF(startingPoint.X + capLength, startingPoint.Y + capLength / 4);
                capPoints = new PointF[] { startingPoint, p1, p2, startingPoint };
                m.TransformPoints(capPoints);

                path.AddLines(capPoints);
                g.FillPath(capBrush, path);
                g.DrawPath(capPen, path);

                m = new Matrix();
                m.RotateAt(angleInDegrees, endingPoint);
                GraphicsPath path2 = new GraphicsPath();
                // The end head is mirrored (X - capLength) so that it points outward from the
                // other end.
                p1 = new PointF(endingPoint.X - capLength, endingPoint.Y - capLength / 4);
                p2 = new PointF(endingPoint.X - capLength, endingPoint.Y + capLength / 4);
                capPoints = new PointF[] { endingPoint, p1, p2, endingPoint };
                m.TransformPoints(capPoints);

                path2.AddLines(capPoints);
                g.FillPath(capBrush, path2);
                g.DrawPath(capPen, path2);
            }

            // Square caps sit at ±90 degrees from the line, capLength / 2 each side, so they are
            // capLength long and centred on the end point.
            p1 = Math.PointAngleDistance(startingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees + 90), capLength / 2);
            p2 = Math.PointAngleDistance(startingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees - 90), capLength / 2);
            g.DrawLine(capPen, p1, p2);

            p1 = Math.PointAngleDistance(endingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees + 90), capLength / 2);
            p2 = Math.PointAngleDistance(endingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees - 90), capLength / 2);
            g.DrawLine(capPen, p1, p2);
            if (drawAngledCapOnStart) {
                // The 45 and 225 degree offsets are opposite each other, giving one diagonal tick
                // through the end point.
                p1 = Math.PointAngleDistance(startingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees + 45), capLength / 2);
                p2 = Math.PointAngleDistance(startingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees + 225), capLength / 2);
                g.DrawLine(capPen, p1, p2);
            }
            if (drawAngledCapOnEnd) {
                p1 = Math.PointAngleDistance(endingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees + 45), capLength / 2);
                p2 = Math.PointAngleDistance(endingPoint, (float)Math.ConvertDegreesToRadians(angleInDegrees + 225), capLength / 2);
                g.DrawLine(capPen, p1, p2);
            }
        }

        internal override System.Drawing.RectangleF Bounds {
            get {
                // Using 1x1 rectangles keeps the box from having zero width or height when the
                // drawn line is exactly horizontal or vertical.
                RectangleF rectBounds = RectangleF.Union(new RectangleF(Point1, new SizeF(1, 1)), new RectangleF(Point2, new SizeF(1, 1)));

                // Adds room for the caps plus one pixel, e.g. 20 / 2 + 1 = 11 on every side.
                float capBounds = capLength / 2 + 1;
                rectBounds.Inflate(capBounds, capBounds);

                // A hidden label adds nothing to the area that gets repainted.
                if (dimensionLabel != null && dimensionLabel.Visible)
                    rectBounds = RectangleF.Union(rectBounds, dimensionLabel.Bounds);
                return rectBounds;
            }
        }

        /// <summary>
        /// Returns the rise only, which is a positive number
        /// </summary>
        public float Rise {
            get {
                // Always zero or more, whatever the order of the end points; a horizontal line has
                // Rise 0.
                return System.Math.Abs(StartingPoint.Y - EndingPoint.Y);
            }
        }

        /// <summary>
        /// Returns the run only, which is a positive number
        /// </summary>
        public float Run {
            get {
                return System.Math.Abs(StartingPoint.X - EndingPoint.X);
            }
        }

        /// <summary>
        /// Returns the point which is farthest left
        /// </summary>
        internal float LeftOfLine {
            get {
                return System.Math.Min(StartingPoint.X, EndingPoint.X);
            }
        }

        /// <summary>
        /// Returns the point which is highest up on screen
        /// If the starting point of the line is higher on screen then the
        /// ending point, then the starting point is returned. If the ending
        /// point is higher on the screen then the starting point, then the
        /// ending point is returned.
        /// </summary>
        internal float TopOfLine {
            get {
                return System.Math.Min(StartingPoint.Y, EndingPoint.Y);
            }
        }

        /// <summary>
        /// Returns the bounds of the line taking into account the direction
        /// in which the line is measuring.
        /// </summary>
        internal RectangleF BoundsOfArea {
            get {
                if (measuringLine != null) {
                    // When measuring a line, the whole area it belongs to is used, so smart
                    // positioning keeps the measurement outside that shape and not just outside
                    // the line.
                    return measuringLine.ParentArea.PointBounds;
                }
                else {
                    return new RectangleF(LeftOfLine, TopOfLine, Run, Rise);
                }
            }
        }

        /// <summary>
        /// This returns the first point. It takes visible direction into
        /// account.
        /// </summary>
        internal PointF Point1 {
            get {
                PointF pLocation;
                // The area is grown by the padding on all four sides so that smart positioning can
                // push the measuring line beyond it.
                RectangleF anAreaWithALittleBitMorePadding = BoundsOfArea;
                anAreaWithALittleBitMorePadding.Inflate(PADDING_FROM_LINE, PADDING_FROM_LINE);
                switch (direction) {
                    case RiseAndRunDirection.Top:
                        // Example for Top: TopOfLine 100 gives Y 65, but if the area starts at Y
                        // 40 the grown area starts at 5, and min(65, 5) moves the line up to 5.
                        pLocation = new PointF(LeftOfLine, TopOfLine - PADDING_FROM_LINE);
                        if (smartPositioning)
                            pLocation.Y = System.Math.Min(pLocation.Y, anAreaWithALittleBitMorePadding.Y);
                        break;
                    case RiseAndRunDirection.Right:
                        pLocation = new PointF(LeftOfLine + Run + PADDING_FROM_LINE, TopOfLine);
                        if (smartPositioning)
                            pLocation.X = System.Math.Max(pLocation.X, anAreaWithALittleBitMorePadding.Right);
                        break;
                    case RiseAndRunDirection.Bottom:
                        pLocation = new PointF(LeftOfLine + Run, TopOfLine + Rise + PADDING_FROM_LINE);
                        if (smartPositioning)
                            pLocation.Y = System.Math.Max(pLocation.Y, anAreaWithALittleBitMorePadding.Bottom);
                        break;
                    case RiseAndRunDirection.Left:
                        pLocation = new PointF(LeftOfLine - PADDING_FROM_LINE, TopOfLine + Rise);
                        if (smartPositioning)
                            pLocation.X = System.Math.Min(pLocation.X, anAreaWithALittleBitMorePadding.Left);
                        break;
                    case RiseAndRunDirection.Parallel:
                        float radiansAdjust;
                        // The sign of the offset picks which side of the line the parallel
                        // measurement sits on, and it flips with the winding direction.
                        if (IsLineClockwise) {
                            radiansAdjust = PADDING_FROM_LINE;
                        }
                        else {
                            radiansAdjust = -1 * PADDING_FROM_LINE;
                        }
                        pLocation = Math.PointAngleDistance(StartingPoint, AngleOfLineInRadians - (float)System.Math.PI / 2, radiansAdjust);
                        break;
                    default:
                        // Any direction not handled above gives the origin for both points.
                        pLocation = PointF.Empty;
                        break;
                }
                return pLocation;
            }
        }

        /// <summary>
        /// This returns the second point. It takes visible direction into
        /// account.
        /// </summary>
        internal PointF Point2 {
            get {
                // The direction decides the drawing order. Top runs left to right, Right runs
                // downward, Bottom runs right to left and Left runs upward. UpdateLabel relies on
                // this order to find the midpoint.
                PointF p1 = Point1;
                switch (direction) {
                    case RiseAndRunDirection.Top:
                        return new PointF(p1.X + Run, p1.Y);
                    case RiseAndRunDirection.Right:
                        return new PointF(p1.X, p1.Y + Rise);
                    case RiseAndRunDirection.Bottom:
                        return new PointF(p1.X - Run, p1.Y);
                    case RiseAndRunDirection.Left:
                        return new PointF(p1.X, p1.Y - Rise);
                    case RiseAndRunDirection.Parallel:
                        float radiansAdjust;
                        if (IsLineClockwise) {
                            radiansAdjust = PADDING_FROM_LINE;
                        }
                        else {
                            radiansAdjust = -1 * PADDING_FROM_LINE;
                        }
                        return Math.PointAngleDistance(EndingPoint, AngleOfLineInRadians - (float)System.Math.PI / 2, radiansAdjust);
                    default:
                        return PointF.Empty;
                }
            }
        }

        internal float CapLength {
            get {
                return capLength;
            }
            set {
                // Invalidated before and after the change so that the area covered by the old caps
                // and the area covered by the new caps are both repainted.
                Invalidate();
                this.capLength = value;
                Invalidate();
            }
        }

        #region ICloneable Members

        public object Clone() {
            RiseAndRunLine returnMe = new RiseAndRunLine(this);
            return returnMe;
        }

        #endregion

        /// <summary>
        /// This function makes the label for this line correct. It flips the
        /// direction when smart flipping is on, and sets the text, rotation
        /// and location of the label. It will also snap to the correct side
        /// when snapped to another object
        /// </summary>
        internal void UpdateLabel(WhatMoved whatMoved) {
            // Flipping only switches between Left and Right or between Top and Bottom; a Parallel
            // direction is never changed here.
            if (smartFlipping) {
                if (measuringLine != null) {
                    PointF testPoint;
                    switch (whatMoved) {
                        case WhatMoved.Start:
                            testPoint = measuringLine.Start.Location;
                            break;
                        case WhatMoved.End:
                            testPoint = measuringLine.End.Location;
                            break;
                        default:
                            testPoint = Math.Midpoint(measuringLine.Start.Location, measuringLine.End.Location);
                            break;
                    }

                    // The label moves to the side of the area where the moved end (or the
                    // midpoint) lies. A point exactly on the centre line counts as Left or Top.
                    Area containingArea = measuringLine.ParentArea;
                    PointF areaClickPoint = containingArea.GetCenterPoint();

                    if (direction == RiseAndRunDirection.Right || direction == RiseAndRunDirection.Left) {
                        if (testPoint.X <= areaClickPoint.X)
                            Direction = RiseAndRunDirection.Left;
                        else
                            Direction = RiseAndRunDirection.Right;
                    }
                    else if (direction == RiseAndRunDirection.Top || direction == RiseAndRunDirection.Bottom) {
                        if (testPoint.Y <= areaClickPoint.Y)
                            Direction = RiseAndRunDirection.Top;
                        else
                            Direction = RiseAndRunDirection.Bottom;
                    }
                }
                else {
                    PointF start = StartingPoint;
                    PointF end = EndingPoint;
                    //Change to different direction if point change causes it
                    if (direction == RiseAndRunDirection.Right && start.X > end.X)
                        Direction = RiseAndRunDirection.Left;
                    else if (direction == RiseAndRunDirection.Left && start.X < end.X)
                        Direction = RiseAndRunDirection.Right;
                    else if (direction == RiseAndRunDirection.Top && start.Y < end.Y)
                        Direction = RiseAndRunDirection.Bottom;
                    else if (direction == RiseAndRunDirection.Bottom && start.Y > end.Y)
                        Direction = RiseAndRunDirection.Top;
                    //The test is only valid for the horizontal lines and vertical lines
                    //not for the parallel ones.
                }
            }

            if (dimensionLabel != null) {
                PriveNex.UOMs.UOM uom;
                // The unit comes from the measured line, then the ruler, then the sketch, and
                // decimal feet is used when none of these is present.
                if (measuringLine != null) {
                    uom = measuringLine.UOM;
                }
                else if (measuringRuler != null) {
                    uom = measuringRuler.UOM;
                }
                else if (ParentSketch != null) {
                    uom = ParentSketch.UOM;
                }
                else {
                    uom = PriveNex.UOMs.UOM.DecimalFeet;
                }
           
                switch (direction) {
                    case RiseAndRunDirection.Top:
                        dimensionLabel.Text = uom.LengthMeasure(Run);
                        dimensionLabel.Rotation = 0;
                        // The label is centred over the span and sits one font height above the
                        // drawn line.
                        dimensionLabel.Location = new PointF(Point1.X + Run / 2, Point1.Y - dimensionLabel.Font.Height);
                        break;
                    case RiseAndRunDirection.Right:
                        dimensionLabel.Text = uom.LengthMeasure(Rise);
                        dimensionLabel.Rotation = -90;
                        dimensionLabel.Location = new PointF(Point1.X + dimensionLabel.Font.Height, Point1.Y + Rise / 2);
                        break;
                    case RiseAndRunDirection.Bottom:
                        dimensionLabel.Text = uom.LengthMeasure(Run);
                        dimensionLabel.Rotation = 0;
                        // Point2 is the left end for Bottom, so adding Run / 2 gives the midpoint.
                        dimensionLabel.Location = new PointF(Point2.X + Run / 2, Point2.Y + dimensionLabel.Font.Height);
                        break;
                    case RiseAndRunDirection.Left:
                        dimensionLabel.Text = uom.LengthMeasure(Rise);
                        dimensionLabel.Rotation = 90;
                        // Point1 is the lower end for Left, so subtracting Rise / 2 gives the
                        // midpoint.
                        dimensionLabel.Location = new PointF(Point1.X - dimensionLabel.Font.Height, Point1.Y - Rise / 2);
                        break;
                    case RiseAndRunDirection.Parallel:
                        dimensionLabel.Text = uom.LengthMeasure(Math.Distance(StartingPoint, EndingPoint));
                        dimensionLabel.Rotation = (float)Math.ConvertRadiansToDegrees(AngleOfLineInRadians);
                        float additionalPadding;
                        if (IsLineClockwise) {
                            //This one goes on the other side of the line
                            additionalPadding =  PADDING_FROM_LINE + dimensionLabel.Font.Size;
                        }
                        else {
                            //This one goes on the other side of the line
                            additionalPadding = -PADDING_FROM_LINE + dimensionLabel.Font.Size;
                        }
                        dimensionLabel.Location = Math.PointAngleDistance(Math.Midpoint(StartingPoint, EndingPoint),
                            AngleOfLineInRadians - (float)System.Math.PI / 2, additionalPadding);
                        break;
                    default:
                        break;
                }

                //Hide some labels when they are not needed
                dimensionLabel.Visible = ShouldDimensionLabelBeVisible();
            }
        }

        internal bool DimensionLabelVisible {
            // True whenever a label object exists, even when that label is hidden.
            get { return dimensionLabel != null; }
        }

        /// <summary>
        /// This determines whether the dimension label should be shown
        /// or if it should be hidden from view for whatever reason
        /// </summary>
        /// <returns></returns>
        private bool ShouldDimensionLabelBeVisible() {
            //If start equals end, this is between two touch points and no sense in a measurement
            if (StartingPoint == EndingPoint) return false;
            //If trying to measure only the run but there is no run at all
            else if (direction == RiseAndRunDirection.Bottom || direction == RiseAndRunDirection.Top) return Run > 0;
            //If trying to measure the rise but there is none, then hide the rise measurement since rule prevents 0 to 0 line
            else if (direction == RiseAndRunDirection.Left || direction == RiseAndRunDirection.Right) return Rise > 0;
            //If in parallel mode, both can be zero, but only hide if you intentionally wish to (ie HideWhenRunIsZero == true)
            else if (direction == RiseAndRunDirection.Parallel) {
                // Example: with both Hide flags false a parallel label is always shown unless the
                // points are equal; with HideWhenRunIsZero set, a purely vertical line hides it.
                return (!HideWhenRunIsZero || Run > 0) &&
                    (!HideWhenRiseIsZero || Rise > 0);
            }
            else return false;
        }

        /// <summary>
        /// This property can be set to use a line as a way of measuring
        /// another line (without physically making it part of the line)
        /// </summary>
        public Line MeasuringLine {
            get {
                return measuringLine;
            }
            set {
                //unsubscribe from any measuring objects
                UnattachFromMeasuringObjects();

                // value must not be null, because its end points are subscribed to straight after
                // the old source has been dropped.
                measuringLine = value;
                //Subscribe to the measuring objects
                measuringLine.Start.LocationChanged += new Action<PointF>(PointOnLineHasChanged);
                measuringLine.End.LocationChanged += new Action<PointF>(PointOnLineHasChanged);
                UpdateLabel(WhatMoved.DontKnow);
            }
        }

        public RiseAndRunRuler MeasuringRuler {
            get {
                return measuringRuler;
            }
            set {
                //unsubscribe from any measuring objects
                UnattachFromMeasuringObjects();

                measuringRuler = value;
                //Subscribe to the measuring objects
                measuringRuler.Start.LocationChanged += new Action<PointF>(PointOnLineHasChanged);
                measuringRuler.End.LocationChanged += new Action<PointF>(PointOnLineHasChanged);
                UpdateLabel(WhatMoved.DontKnow);
            }
        }

        public override void Delete() {
            // The bounds are taken before detaching because detaching makes StartingPoint and
            // EndingPoint fall back to the line's own points, which changes Bounds. This also
            // needs the line to be in a sketch.
            RectangleF oldBounds = Bounds;
            Sketch mySketch = ParentSketch;
            UnattachFromMeasuringObjects();
            base.Delete();
            mySketch.Invalidate(oldBounds);
        }

        private void UnattachFromMeasuringObjects() {
            if (measuringLine != null) {
                //Unsubscribe from the measuring objects
                measuringLine.Start.LocationChanged -= new Action<PointF>(PointOnLineHasChanged);
                measuringLine.End.LocationChanged -= new Action<PointF>(PointOnLineHasChanged);
            }
            if (measuringRuler != null) {
                //Unsubscribe from the measuring objects
                measuringRuler.Start.LocationChanged -= new Action<PointF>(PointOnLineHasChanged);
                measuringRuler.End.LocationChanged -= new Action<PointF>(PointOnLineHasChanged);
            }

            measuringLine = null;
            measuringRuler = null;
        }

        private void PointOnLineHasChanged(PointF obj) {
            Invalidate();
            // The new location is matched against the ends to find which one moved; if both ends
            // share that location, Start is assumed.
            if (obj == StartingPoint)
                UpdateLabel(WhatMoved.Start);
            else if (obj == EndingPoint)
                UpdateLabel(WhatMoved.End);
            else
                UpdateLabel(WhatMoved.DontKnow);
        }

        internal PointF StartingPoint {
            get {
                // A measured line takes precedence over a ruler, and a ruler over the line's own
                // point. While either is attached, the stored start is still written by the setter
                // but never read.
                if (measuringLine != null) {
                    return measuringLine.Start.Location;
                }
                else if (measuringRuler != null) {
                    return measuringRuler.Start.Location;
                }
                else {
                    return start;
                }
            }
            set {
                start = value;
                PointOnLineHasChanged(start);
            }
        }

        internal PointF EndingPoint {
            get {
                if (measuringLine != null) {
                    return measuringLine.End.Location;
                }
                else if (measuringRuler != null) {
                    return measuringRuler.End.Location;
                }
                else {
                    return end;
                }
            }
            set {
                end = value;
                PointOnLineHasChanged(end);
            }
        }

        private PointF start;
        private PointF end;

        internal override void OnDraw(SketchObject.SketchDrawEventArgs e) {
            // Always drawn with angled caps on both ends, no arrow heads and the normal pen.
            DrawLine(Point1, Point2, e.Graphics, false, true, true, capLength, false);
            base.OnDraw(e);
        }

        public RiseAndRunDirection Direction {
            get { return direction; }
            set { direction = value; }
        }

        public float AngleOfLineInRadians {
            get {
                return (float)Math.RadiansToPoint(StartingPoint, EndingPoint);
            }
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context){
            StartConstructor();
            dimensionLabel = (Label)info.GetValue("DimensionLabel",typeof(Label));
            // The visibility check below depends on the direction, so it must come after the
            // direction is read.
            direction = (RiseAndRunDirection)info.GetValue("Direction", typeof(RiseAndRunDirection));
            //make sure dimension labels are kept consistent with visible setting
            if (dimensionLabel != null && !dimensionLabel.Visible && ShouldDimensionLabelBeVisible())
                ClearDimensionLabel();
            EndConstructor();
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context) {
            // These key names must match the ones read in Deserialize.
            info.AddValue("DimensionLabel",dimensionLabel,typeof(Label));
            info.AddValue("Direction", direction, typeof(RiseAndRunDirection));
        }


        [Description("Gets or sets whether or not the object is visible.")]
        public override bool Visible {
            get {
                return _visible;
            }
            set {
                // Only a real change acts. Showing the line creates its label and hiding it
                // deletes the label, so a hidden line has no label.
                if (value != Visible) {
                    base.Visible = value;
                    if (value)
                        CreateDimensionLabel();
                    else
                        ClearDimensionLabel();
                }
            }
        }

        internal bool IsLineClockwise {
            get {
                if (measuringLine != null) {
                    // A measured line follows its area's winding and a ruler always counts as
                    // clockwise; the setter only affects a line that measures nothing.
                    return measuringLine.ParentArea.IsClockWise;
                }
                else if (measuringRuler != null) {
                    return true;
                }
                else {
                    return isLineClockwise;
                }
            }
            set {
                isLineClockwise = value;
            }
        }

        /// <summary>
        /// This function is run 1x from the constructor of this class. Its job is to initialize
        /// all static variables (including pens. Since a pen is static, all lines share the same
        /// colors (to save space).
        /// </summary>
        private static void InitStaticVariables() {
            // Runs once for the whole process; later calls return at once, leaving the shared pens
            // as they are.
            if (staticVarsInitialized)
                return;
            staticVarsInitialized = true;
            capPen.Width = 1;
            capPen.StartCap = LineCap.Square;
            capPen.EndCap = LineCap.Square;
            capPen.DashStyle = DashStyle.Solid;
            selectedCapPen.Width = 1;
            selectedCapPen.StartCap = LineCap.Square;
            selectedCapPen.EndCap = LineCap.Square;
            selectedCapPen.DashStyle = DashStyle.Solid;
            linePen.Width = 1;
            linePen.StartCap = LineCap.Triangle;
            linePen.EndCap = LineCap.Triangle;
            linePen.DashStyle = DashStyle.Solid;
            // The selected line is drawn three times as wide as the normal line so the selection
            // stands out.
            selectedLinePen.Width = 3;
            selectedLinePen.StartCap = LineCap.Triangle;
            selectedLinePen.EndCap = LineCap.Triangle;
            selectedLinePen.DashStyle = DashStyle.Solid;
        }
    }
}
