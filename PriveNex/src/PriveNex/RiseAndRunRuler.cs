/*
 * Models a draggable straight ruler between two endpoint objects, with a rotated length label and
 * up to four rise-and-run dimension lines as child objects. Moving either endpoint fires
 * LocationChanged, which sends control through UpdateDimensionLabels to refresh the label text,
 * angle and position and to create or hide the dimension lines. The four show flags decide which
 * dimension lines exist, while the ruler's geometry decides whether they are visible. Cloning,
 * serialization and child-removal callbacks all keep the same shared state consistent: the child
 * fields, their Parent and MeasuringRuler links, and the show flags.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;
using PriveNex.UOMs;
using PriveNex.Properties;
using System.Windows.Forms;

namespace PriveNex
{
    [Serializable]
    public class RiseAndRunRuler : SketchObject, ICloneable, IRotatable
    {
        /// <summary>
        /// By default a new ruler gets bottom and left dimension lines but no top or right ones;
        /// these flags control whether each line exists, not whether it is drawn.
        /// </summary>
        private bool showTopRuler = false;
        private bool showBottomRuler = true;
        private bool showLeftRuler = true;
        private bool showRightRuler = false;

        /// <summary>
        /// Child label that shows the formatted length; once set to null it is never recreated,
        /// because UpdateDimensionLabels only updates an existing label.
        /// </summary>
        private Label dimensionLabel;

        private RiseAndRunLine leftDimension;
        private RiseAndRunLine bottomDimension;
        private RiseAndRunLine rightDimension;
        private RiseAndRunLine topDimension;

        private RiseAndRunRulerPoint start;
        private RiseAndRunRulerPoint end;

        /// <summary>
        /// Used both as the cap size passed to DrawLine and, halved, as the padding added around
        /// the endpoints in Bounds.
        /// </summary>
        private float capLength = 20;

        /// <summary>
        /// Guards FixOldSketches so its cleanup runs at most once per instance; it is not written
        /// by Serialize, so every loaded ruler starts with it false.
        /// </summary>
        private bool fixWasRun = false;

        public RiseAndRunRulerPoint Start
        {
            get { return start; }
        }

        public RiseAndRunRulerPoint End
        {
            get { return end; }
        }

        public RiseAndRunRuler(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Parent is assigned before Init, so the first UpdateDimensionLabels call inside Init
        /// already runs with the ruler attached to its sketch.
        /// </summary>
        public RiseAndRunRuler(Sketch parentSketch)
        {
            StartConstructor();
            this.Parent = parentSketch;
            Init(null);
            EndConstructor();
        }

        /// <summary>
        /// Unlike the other constructors, this one calls Init without the
        /// StartConstructor/EndConstructor bracket.
        /// </summary>
        public RiseAndRunRuler()
        {
            Init(null);
        }

        /// <summary>
        /// Init(clone) deep-copies the endpoints, label and dimension lines first; CopyFilter then
        /// keeps CopyInternalsEx from handling those same children a second time.
        /// </summary>
        public RiseAndRunRuler(RiseAndRunRuler clone)
        {
            this.StartConstructor();
            Init(clone);
            this.CopyInternalsEx(clone, CopyFilter);
            this.EndConstructor();
        }

        /// <summary>
        /// The cap fill in OnDraw depends on selection, so the ruler is repainted whenever
        /// selection changes.
        /// </summary>
        internal override void OnSelectionChange(SketchObject sender, bool selected)
        {
            this.Invalidate();
            base.OnSelectionChange(sender, selected);
        }


        /// <summary>
        /// Builds the child objects either fresh (cloneObject null) or as clones of another ruler's
        /// children, then re-links them to this ruler and hooks the endpoint events in both cases.
        /// </summary>
        private void Init(RiseAndRunRuler cloneObject)
        {
            if (cloneObject == null)
            {
                start = new RiseAndRunRulerPoint();
                end = new RiseAndRunRulerPoint();

                this.start.Parent = this;
                this.end.Parent = this;

                dimensionLabel = new Label(this);
                dimensionLabel.Font = new Font("Verdana", 8, FontStyle.Regular);
                // With the default flags, this call already creates the left and bottom dimension
                // lines, so they exist before the linking loop below runs.
                UpdateDimensionLabels();
                
            }
            else
            {
                this.showTopRuler = cloneObject.showTopRuler;
                this.showRightRuler = cloneObject.showRightRuler;
                this.showBottomRuler = cloneObject.showBottomRuler;
                this.showLeftRuler = cloneObject.showLeftRuler;

                // Each child is cloned rather than shared, then re-parented below so that it
                // belongs to this ruler and not to the source.
                this.start = (RiseAndRunRulerPoint)cloneObject.start.Clone();
                this.end = (RiseAndRunRulerPoint)cloneObject.end.Clone();

                this.dimensionLabel = cloneObject.dimensionLabel == null ? null : (Label)cloneObject.dimensionLabel.Clone();
                this.leftDimension = cloneObject.leftDimension == null ? null : (RiseAndRunLine)cloneObject.leftDimension.Clone();
                this.rightDimension = cloneObject.rightDimension == null ? null : (RiseAndRunLine)cloneObject.rightDimension.Clone();
                this.bottomDimension = cloneObject.bottomDimension == null ? null : (RiseAndRunLine)cloneObject.bottomDimension.Clone();
                this.topDimension = cloneObject.topDimension == null ? null : (RiseAndRunLine)cloneObject.topDimension.Clone();

                if (leftDimension != null) leftDimension.Parent = this;
                if (rightDimension != null) rightDimension.Parent = this;
                if (topDimension != null) topDimension.Parent = this;
                if (bottomDimension != null) bottomDimension.Parent = this;
                if (dimensionLabel != null) dimensionLabel.Parent = this;
                this.start.Parent = this;
                this.end.Parent = this;

                // This runs before UOM is copied, so the label text here comes from the getter's
                // default unit; the call at the end of Init recomputes it with the copied unit.
                this.UpdateDimensionLabels();
                this.UOM = cloneObject.UOM;
            }

            // Covers lines created or cloned above, so every existing dimension line measures this
            // ruler.
            if (leftDimension != null) leftDimension.MeasuringRuler = this;
            if (rightDimension != null) rightDimension.MeasuringRuler = this;
            if (bottomDimension != null) bottomDimension.MeasuringRuler = this;
            if (topDimension != null) topDimension.MeasuringRuler = this;


            // From here on, every endpoint move re-runs UpdateDimensionLabels.
            start.LocationChanged += PointLocationChanged;
            end.LocationChanged += PointLocationChanged;

            this.UpdateDimensionLabels();

        }

        private void PointLocationChanged(PointF obj)
        {
            UpdateDimensionLabels();
        }

        /// <summary>
        /// Keeps the label and dimension lines in step with the endpoints, and is safe to call
        /// repeatedly because each line is created only when its flag is on and its field is null.
        /// </summary>
        private void UpdateDimensionLabels()
        {
            if (dimensionLabel != null)
            {
                // The label is placed at the segment midpoint, turned to the segment's angle, then
                // pushed one font height along the direction at degrees + 90, so it sits beside
                // the line rather than on it.
                PointF midpoint = Math.Midpoint(this.Start.Location, this.End.Location);
                float degrees = (float)Math.DegreesToPoint(Start.Location, End.Location);
                dimensionLabel.Text = UOM.LengthMeasure(this.Length);
                dimensionLabel.Rotation = degrees;
                dimensionLabel.Location = Math.PointAngleDistance(midpoint, (float)Math.ConvertDegreesToRadians(degrees + 90), dimensionLabel.Font.Height);
            }

            // The Visible value set in each creation block is replaced by the geometry rule at the
            // end of this method.
            if (this.showLeftRuler && this.leftDimension == null)
            {
                this.leftDimension = new RiseAndRunLine(this);
                this.leftDimension.Direction = RiseAndRunDirection.Left;
                this.leftDimension.Visible = this.showLeftRuler;
                this.leftDimension.Parent = this;
                this.leftDimension.MeasuringRuler = this;
            }
            if (this.showRightRuler && this.rightDimension == null)
            {
                this.rightDimension = new RiseAndRunLine(this);
                this.rightDimension.Direction = RiseAndRunDirection.Right;
                this.rightDimension.Visible = this.showRightRuler;
                this.rightDimension.Parent = this;
                this.rightDimension.MeasuringRuler = this;
            }
            if (this.showBottomRuler && this.bottomDimension == null)
            {
                this.bottomDimension = new RiseAndRunLine(this);
                this.bottomDimension.Direction = RiseAndRunDirection.Bottom;
                this.bottomDimension.Visible = this.showBottomRuler;
                this.bottomDimension.Parent = this;
                this.bottomDimension.MeasuringRuler = this;
            }
            if (this.showTopRuler && this.topDimension == null)
            {
                this.topDimension = new RiseAndRunLine(this);
                this.topDimension.Direction = RiseAndRunDirection.Top;
                this.topDimension.Visible = this.showTopRuler;
                this.topDimension.Parent = this;
                this.topDimension.MeasuringRuler = this;
            }

            // A purely vertical or horizontal ruler has no separate rise and run to show, so its
            // dimension lines are hidden. For example, start (0,0) and end (0,50) hides them all,
            // while end (30,40) shows every line that exists.
            if (topDimension != null) topDimension.Visible = !this.IsVertical() && !this.IsHorizontal();
            if (rightDimension != null) rightDimension.Visible = !this.IsVertical() && !this.IsHorizontal();
            if (bottomDimension != null) bottomDimension.Visible = !this.IsVertical() && !this.IsHorizontal();
            if (leftDimension != null) leftDimension.Visible = !this.IsVertical() && !this.IsHorizontal();
        }

        /// <summary>
        /// Runs on the first draw and deletes any dimension line whose show flag is off, so the
        /// stored flags win over whatever child lines a loaded ruler carried.
        /// </summary>
        private void FixOldSketches()
        {
            if (fixWasRun) return;

            if (!this.showTopRuler && this.topDimension != null)
                this.topDimension.Delete();
            if (!this.showBottomRuler && this.bottomDimension != null)
                this.bottomDimension.Delete();
            if (!this.showRightRuler && this.rightDimension != null)
                this.rightDimension.Delete();
            if (!this.showLeftRuler && this.leftDimension != null)
                this.leftDimension.Delete();

            fixWasRun = true;
        }

        public float Length
        {
            get { return Math.Distance(this.Start.Location, this.End.Location); }
        }

        /// <summary>
        /// FixOldSketches must run before drawing so that no unwanted dimension lines are left. The
        /// caps are filled when the ruler or either endpoint is selected.
        /// </summary>
        internal override void OnDraw(SketchDrawEventArgs e)
        {
            this.FixOldSketches();
            bool fillCaps = (this.Selected || this.start.Selected || this.end.Selected);
            RiseAndRunLine.DrawLine(this.Start.Location, this.End.Location, e.Graphics, true, false, false, capLength, fillCaps);

            base.OnDraw(e);
        }

        /// <summary>
        /// Measures the segment as the union of two 1×1 rectangles at the endpoints, padded by half
        /// the cap length, plus every visible child. For example, start (0,0) and end (100,50) give
        /// (0,0,101,51), which inflates to (-10,-10,121,71).
        /// </summary>
        internal override RectangleF Bounds
        {
            get
            {
                // Guards the period before Init or Deserialize has assigned the endpoints.
                if (this.Start == null || this.End == null) return RectangleF.Empty;
                RectangleF myRect = RectangleF.Union(new RectangleF(this.Start.Location, new SizeF(1, 1)), new RectangleF(this.End.Location, new SizeF(1, 1)));
                float offset = capLength / 2;
                myRect.Inflate(offset, offset);
                if (this.dimensionLabel != null && this.dimensionLabel.Visible) myRect = RectangleF.Union(myRect, this.dimensionLabel.Bounds);
                if (this.leftDimension  != null && this.leftDimension.Visible) myRect = RectangleF.Union(myRect, this.leftDimension.Bounds);
                if (this.rightDimension != null && this.rightDimension.Visible) myRect = RectangleF.Union(myRect, this.rightDimension.Bounds);
                if (this.bottomDimension  != null && this.bottomDimension.Visible) myRect = RectangleF.Union(myRect, this.bottomDimension.Bounds);
                if (this.topDimension != null && this.topDimension.Visible) myRect = RectangleF.Union(myRect, this.topDimension.Bounds);
    
                return myRect;
            }
        }

        internal override bool HitTest(PointF p)
        {
            // The hit tolerance is one minor grid step in pixels. For example, 10 pixels per unit
            // with a spacing of 0.5 accepts clicks up to 5 pixels from the segment.
            return Math.CroppedDistanceToLine(p, this.Start.Location, this.End.Location) < this.ParentSketch.UOM.PixelsPerUnit * this.ParentSketch.MinorGridSpacing;
        }

        internal bool IsVertical()
        {
            // Uses exact float comparison, so a ruler that is off by a tiny fraction still counts
            // as sloped.
            return this.Start.Location.X == this.End.Location.X;
        }

        internal bool IsHorizontal()
        {
            return this.Start.Location.Y == this.End.Location.Y;
        }

        /// <summary>
        /// Clears the field of whichever child is being removed. For a dimension line it also
        /// clears the show flag, so UpdateDimensionLabels does not recreate the line that was just
        /// removed.
        /// </summary>
        internal override void ControlRemoving(SketchObject obj)
        {
            if (obj == dimensionLabel)
            {                
                this.dimensionLabel = null;
            }
            else if (obj == leftDimension)
            {
                this.leftDimension = null;
                this.showLeftRuler = false;
            }
            else if (obj == rightDimension)
            {
                this.rightDimension = null;
                this.showRightRuler = false;
            }
            else if (obj == topDimension)
            {
                this.topDimension = null;
                this.showTopRuler = false;   
            }
            else if (obj == bottomDimension)
            {
                this.bottomDimension = null;
                this.showBottomRuler = false;                
            }
        }

        object ICloneable.Clone()
        {
            RiseAndRunRuler newObject = new RiseAndRunRuler(this);
            return newObject;
        }

        /// <summary>
        /// Invalidates before and after the move so both the old area and the new area repaint;
        /// each Location assignment also triggers UpdateDimensionLabels.
        /// </summary>
        public override void MoveBy(PointF p)
        {
            this.Invalidate();
            this.Start.Location = Math.AddPoints(this.Start.Location, p);
            this.End.Location = Math.AddPoints(this.End.Location, p);
            this.Invalidate();
            base.MoveBy(p);
        }

        /// <summary>
        /// The menu is added only when the click is on the ruler itself. Each item's check mark
        /// mirrors the current show flag.
        /// </summary>
        internal override void OnContextMenu(SketchMenuEventArgs e)
        {
            if (this.HitTest(e.Location))
            {
                ToolStripMenuItem mainMenu = (ToolStripMenuItem)e.ContextMenu.Items.Add("Ruler", PriveNex.Properties.Resources.Ruler_Small);
                // The top item uses the named handler ToggleDimension, which matches on this exact
                // item text; the other items use inline handlers.
                ToolStripMenuItem topDimensionMenu = (ToolStripMenuItem)mainMenu.DropDownItems.Add("Show Top Ruler", null, this.ToggleDimension);
                topDimensionMenu.Checked = this.showTopRuler;
                ToolStripMenuItem bottomDimensionMenu = (ToolStripMenuItem)mainMenu.DropDownItems.Add("Show Bottom Ruler", null, delegate(object sender, System.EventArgs e2)
                {
                    // Each toggle flips the flag and deletes the existing line when turning it
                    // off; when turning it on, UpdateDimensionLabels creates the line because its
                    // field is null.
                    this.showBottomRuler = !this.showBottomRuler;
                    if (!showBottomRuler) bottomDimension.Delete();
                    UpdateDimensionLabels();
                    Invalidate();
                });
                bottomDimensionMenu.Checked = this.showBottomRuler;
                ToolStripMenuItem rightDimensionMenu = (ToolStripMenuItem)mainMenu.DropDownItems.Add("Show Right Ruler", null, delegate(object sender, System.EventArgs e2)
                {
                    this.showRightRuler = !this.showRightRuler;
                    if (!showRightRuler) rightDimension.Delete();
                    UpdateDimensionLabels();
                    Invalidate();
                });
                rightDimensionMenu.Checked = this.showRightRuler;
                ToolStripMenuItem leftDimensionMenu = (ToolStripMenuItem)mainMenu.DropDownItems.Add("Show Left Ruler", null, delegate(object sender, System.EventArgs e2)
                {
                    this.showLeftRuler= !this.showLeftRuler;
                    if (!showLeftRuler) leftDimension.Delete();
                    UpdateDimensionLabels();
                    Invalidate();
                });
                leftDimensionMenu.Checked = this.showLeftRuler;
                ToolStripMenuItem deleteMenu = (ToolStripMenuItem)mainMenu.DropDownItems.Add("Delete", Resources.Menu_Edit_Delete, delegate(object sender, System.EventArgs e2)
                {
                    this.Delete();
                });
            }
            base.OnContextMenu(e);
        }

        /// <summary>
        /// Acts only when the sender's text is exactly "Show Top Ruler", so renaming that menu item
        /// without changing this string turns the handler into a no-op.
        /// </summary>
        private void ToggleDimension(object sender, System.EventArgs e2)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item.Text == "Show Top Ruler")
            {
                this.showTopRuler = !this.showTopRuler;
                if (!showTopRuler) topDimension.Delete();
                UpdateDimensionLabels();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Reads the same keys that Serialize writes. The "UOM" key is read only when present, so
        /// data without it leaves uom null for the getter to resolve lazily.
        /// </summary>
        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            StartConstructor();
            this.start = (RiseAndRunRulerPoint)info.GetValue("Start", typeof(RiseAndRunRulerPoint));
            this.end = (RiseAndRunRulerPoint)info.GetValue("End", typeof(RiseAndRunRulerPoint));
            this.dimensionLabel = (Label)info.GetValue("DimensionLabel", typeof(Label));
            this.topDimension = (RiseAndRunLine)info.GetValue("TopDimension", typeof(RiseAndRunLine));
            this.rightDimension = (RiseAndRunLine)info.GetValue("RightDimension", typeof(RiseAndRunLine));
            this.bottomDimension = (RiseAndRunLine)info.GetValue("BottomDimension", typeof(RiseAndRunLine));
            this.leftDimension = (RiseAndRunLine)info.GetValue("LeftDimension", typeof(RiseAndRunLine));
            this.showTopRuler = (bool)info.GetValue("ShowTopRuler", typeof(bool));
            this.showRightRuler = (bool)info.GetValue("ShowRightRuler", typeof(bool));
            this.showBottomRuler = (bool)info.GetValue("ShowBottomRuler", typeof(bool));
            this.showLeftRuler = (bool)info.GetValue("ShowLeftRuler", typeof(bool));
            if (SerializationHasValue(info, "UOM"))
            {
                this.uom = (UOM)info.GetValue("UOM", typeof(UOM));
            }

            // Dimension lines are restored without their link back to this ruler, so it is set
            // here before any label update uses them.
            if (this.topDimension != null) this.topDimension.MeasuringRuler = this;
            if (this.rightDimension != null) this.rightDimension.MeasuringRuler = this;
            if (this.bottomDimension != null) this.bottomDimension.MeasuringRuler = this;
            if (this.leftDimension != null) this.leftDimension.MeasuringRuler = this;

            // Without this subscription, a deserialized ruler would stop updating its label when
            // an endpoint moves.
            start.LocationChanged += PointLocationChanged;
            end.LocationChanged += PointLocationChanged;

            this.UpdateDimensionLabels();
            this.EndConstructor();

            // A label that came back with no parent is deleted and dropped after EndConstructor,
            // and is not recreated later.
            if (this.dimensionLabel != null && this.dimensionLabel.Parent == null)
            {
                this.dimensionLabel.Delete();
                this.dimensionLabel = null;
            }
        }

        /// <summary>
        /// Writes the backing uom field rather than the UOM property, so a unit that was never
        /// resolved stays unresolved instead of being fixed to the sketch's current unit.
        /// </summary>
        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Start", this.start, typeof(RiseAndRunRulerPoint));
            info.AddValue("End", this.end, typeof(RiseAndRunRulerPoint));
            info.AddValue("DimensionLabel", this.dimensionLabel, typeof(Label));
            info.AddValue("TopDimension", this.topDimension, typeof(RiseAndRunLine));
            info.AddValue("RightDimension", this.rightDimension, typeof(RiseAndRunLine));
            info.AddValue("BottomDimension", this.bottomDimension, typeof(RiseAndRunLine));
            info.AddValue("LeftDimension", this.leftDimension, typeof(RiseAndRunLine));
            info.AddValue("ShowTopRuler", this.showTopRuler, typeof(bool));
            info.AddValue("ShowRightRuler", this.showRightRuler, typeof(bool));
            info.AddValue("ShowBottomRuler", this.showBottomRuler, typeof(bool));
            info.AddValue("ShowLeftRuler", this.showLeftRuler, typeof(bool));
            info.AddValue("UOM", this.uom, typeof(UOM));
        }

        /// <summary>
        /// Returns false for the ruler's own endpoints, label and four dimension lines, which are
        /// exactly the children Init(clone) has already cloned; obj.Parent is the source ruler, so
        /// its fields are the ones compared.
        /// </summary>
        private bool CopyFilter(SketchObject obj)
        {
            if (((RiseAndRunRuler)obj.Parent).leftDimension == obj)
            {
                return false;
            }
            else if (((RiseAndRunRuler)obj.Parent).rightDimension == obj)
            {
                return false;
            }
            else if (((RiseAndRunRuler)obj.Parent).topDimension == obj)
            {
                return false;
            }
            else if (((RiseAndRunRuler)obj.Parent).bottomDimension == obj)
            {
                return false;
            }
            else if (((RiseAndRunRuler)obj.Parent).dimensionLabel == obj)
            {
                return false;
            }
            else if (((RiseAndRunRuler)obj.Parent).Start == obj)
            {
                return false;
            }
            else if (((RiseAndRunRuler)obj.Parent).End == obj)
            {
                return false;
            }
            return true;
        }

        private UOM uom;
        /// <summary>
        /// Resolves lazily on first read: it caches the parent sketch's unit, or a new Standard
        /// unit when there is no parent sketch. After that, the cached value is kept even if the
        /// sketch's unit later changes.
        /// </summary>
        public UOM UOM
        {
            get 
            {
                if (this.uom == null)
                {
                    if (this.ParentSketch != null)
                    {
                        this.uom = this.ParentSketch.UOM;
                    }
                    else
                    {
                        this.uom = new Standard();
                    }
                }
                return this.uom;
            }
            set { this.uom = value;
            // Skips repainting while deserializing, when the object is not yet ready to draw.
            if (!this.Deserializing)
            {
                this.Invalidate();
            }
            }
        }

        /// <summary>
        /// After loading, makes sure both endpoints are in Controls by re-parenting any that are
        /// missing.
        /// </summary>
        internal override void CleanUpAfterDeserializing()
        {
            if (!this.Controls.Contains(this.Start))
            {
                this.Start.Parent = this;
            }
            if (!this.Controls.Contains(this.End))
            {
                this.End.Parent = this;
            }
        }

        /// <summary>
        /// Removing an endpoint immediately re-attaches it, so the ruler always keeps both of its
        /// endpoints as children.
        /// </summary>
        internal override void ControlRemoved(SketchObject sender)
        {
            base.ControlRemoved(sender);
            if (sender == this.End || sender == this.Start)
            {
                sender.Parent = this;
            }
        }

        float IRotatable.Rotation
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public bool Rotating
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        float IRotatable.RotatorHeight
        {
            // Half of the current Bounds height, so the value grows with the label and any visible
            // dimension lines.
            get { return this.Bounds.Height / 2; }
        }

        PointF IRotatable.Origin
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Rotates both endpoints about origin with one GDI+ matrix; RotateAt takes the angle in
        /// degrees. Suspend and Resume bracket the two location changes, and the second Invalidate
        /// repaints the new position.
        /// </summary>
        void IRotatable.RotateBy(PointF origin, float angle)
        {
            lock (this)
            {
                this.Invalidate();
                this.Suspend();
                System.Drawing.Drawing2D.Matrix shapeMatrix = new System.Drawing.Drawing2D.Matrix();
                shapeMatrix.RotateAt(angle, origin);
                PointF[] startAry = new PointF[] { this.Start.Location };
                PointF[] endAry = new PointF[] { this.End.Location };
                shapeMatrix.TransformPoints(startAry);
                shapeMatrix.TransformPoints(endAry);
                this.Start.Location = startAry[0];
                this.End.Location = endAry[0];
                this.Resume();
                this.Invalidate();
            }
        }

        public PointF GetCenterPoint()
        {
            // Both endpoints are passed, so the result is the ruler's centre and serves as the
            // default axis for both flips.
            return Math.GetCenterOfPoints(new PointF[] { this.Start.Location, this.End.Location });
        }

        /// <summary>
        /// Mirrors the Y values across a horizontal line through the given point or the ruler's
        /// centre, using y' = y − 2(y − c). For example, c = 10 turns y = 4 into 16; X is
        /// unchanged.
        /// </summary>
        public void FlipHorizontally(PointF? centerPoint)
        {
            double yCenter = centerPoint == null ? this.GetCenterPoint().Y : centerPoint.Value.Y;
            double deltaStartY = this.Start.Location.Y - yCenter;
            double deltaEndY = this.End.Location.Y - yCenter;
            this.Start.Location = new PointF(this.Start.Location.X, this.Start.Location.Y - 2 * (float)deltaStartY);
            this.End.Location = new PointF(this.End.Location.X, this.End.Location.Y - 2 * (float)deltaEndY);
        }

        /// <summary>
        /// Mirrors the X values across a vertical line through the given point or the ruler's
        /// centre, using x' = x − 2(x − c). For example, c = 10 turns x = 25 into −5; Y is
        /// unchanged.
        /// </summary>
        public void FlipVertically(PointF? centerPoint)
        {
            double xCenter = centerPoint == null ? this.GetCenterPoint().X : centerPoint.Value.X;
            double deltaStartX = this.Start.Location.X - xCenter;
            double deltaEndX = this.End.Location.X - xCenter;
            this.Start.Location = new PointF(this.Start.Location.X - 2 * (float)deltaStartX, this.Start.Location.Y);
            this.End.Location = new PointF(this.End.Location.X - 2 * (float)deltaEndX, this.End.Location.Y);
        }

        /// <summary>
        /// Supplies only the ruler's centre, so centering treats the ruler as a single point.
        /// </summary>
        PointF[] IRotatable.GetPointsForCentering()
        {
            return new PointF[] { GetCenterPoint() };
        }

    }
}
