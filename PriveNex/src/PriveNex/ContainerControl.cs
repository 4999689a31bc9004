/*
 * Places a graphic on a sketch, centred on Location, stretched to Size and turned by Rotation
 * degrees. GetCorners builds the turned frame, and the bounds, hit test, selection outline and
 * centering points all come from it. The setters for location, size and rotation each invalidate
 * the old and new regions under a lock and then call Modify with a description. Selecting the
 * object alone adds a Rotator grip, which works through the IRotatable members. Clone and
 * serialization carry the graphic, location, size and rotation.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace PriveNex
{
    /// <summary>
    /// A sketch object that hosts a graphic (a symbol, an SVG picture or a whole sketch): the
    /// graphic is drawn centred on Location, stretched to Size and turned by Rotation degrees.
    /// </summary>
    [Serializable]
    public class ContainerControl : SketchObject, ICloneable, IRotatable
    {
        private IGraphic graphic;
        private PointF location = PointF.Empty;
        /// <summary>
        /// Size is the drawn size on the sketch and can differ from graphic.Size; OnDraw stretches
        /// the graphic by their ratio.
        /// </summary>
        private SizeF size = SizeF.Empty;
        private float rotation = 0;
        private bool rotating = false;

        /// <summary>
        /// Puts graphic on the sketch at its own size.
        /// </summary>
        public ContainerControl(Sketch parent, IGraphic graphic)
        {
            StartConstructor();
            this.graphic = graphic;
            // Starting at the graphic's own size makes both scale factors in OnDraw equal 1.
            size = graphic.Size;
            if (parent != null)
            {
                Parent = parent;
            }
            EndConstructor();
        }

        public ContainerControl(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public IGraphic Graphic
        {
            get { return graphic; }
        }

        /// <summary>
        /// The centre of the graphic.
        /// </summary>
        public PointF Location
        {
            get { return location; }
            set
            {
                lock (this)
                {
                    // Invalidating both before and after the change repaints the old place as well
                    // as the new one.
                    Invalidate();
                    location = value;
                    Invalidate();
                }
                // Modify is called after the lock is released.
                Modify("Moved");
            }
        }

        public SizeF Size
        {
            get { return size; }
            set
            {
                lock (this)
                {
                    Invalidate();
                    size = value;
                    Invalidate();
                }
                Modify("Resized");
            }
        }

        /// <summary>
        /// The corners of the graphic's frame on the sketch.
        /// </summary>
        private PointF[] GetCorners()
        {
            // For location (10,10) and size 4×2, the unturned corners are (8,9), (12,9), (12,11)
            // and (8,11), listed in order around the frame.
            PointF[] corners = new PointF[]
            {
                new PointF(location.X - size.Width / 2, location.Y - size.Height / 2),
                new PointF(location.X + size.Width / 2, location.Y - size.Height / 2),
                new PointF(location.X + size.Width / 2, location.Y + size.Height / 2),
                new PointF(location.X - size.Width / 2, location.Y + size.Height / 2)
            };
            Matrix turn = new Matrix();
            // The corners are turned about the centre, so Location stays fixed whatever the
            // rotation.
            turn.RotateAt(rotation, location);
            turn.TransformPoints(corners);
            return corners;
        }

        internal override RectangleF Bounds
        {
            get
            {
                // Bounds are empty while deserializing and while hidden.
                if (Deserializing || !Visible) return RectangleF.Empty;
                return Line.BoundsOf(GetCorners());
            }
        }

        internal override bool HitTest(PointF p)
        {
            using (GraphicsPath frame = new GraphicsPath())
            {
                // Hit testing uses the turned polygon, so a point inside the axis-aligned bounds
                // but outside the frame does not hit.
                frame.AddPolygon(GetCorners());
                return frame.IsVisible(p);
            }
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            SizeF own = graphic.Size;
            // A zero width or height on either size skips the graphic, which keeps the scale
            // division from dividing by zero.
            if (own.Width > 0 && own.Height > 0 && size.Width > 0 && size.Height > 0)
            {
                GraphicsState state = e.Graphics.Save();
                // Each transform is prepended, so graphic coordinates are scaled first, then
                // rotated, then moved so their origin lands on Location.
                e.Graphics.TranslateTransform(location.X, location.Y);
                e.Graphics.RotateTransform(rotation);
                // For an own size of 50×20 drawn at 100×10, the scales are 2 and 0.5.
                e.Graphics.ScaleTransform(size.Width / own.Width, size.Height / own.Height);
                graphic.Draw(e.Graphics, e.Scale, e.Printing);
                // Restoring the state leaves the base drawing and later objects untransformed.
                e.Graphics.Restore(state);
            }
            if (Selected && !e.Printing)
            {
                using (Pen pen = new Pen(Constants.DefaultSelectedItemColor, 1 / GetMagnification()))
                {
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawPolygon(pen, GetCorners());
                }
            }
            base.OnDraw(e);
        }

        public override void MoveBy(PointF p)
        {
            Location = Math.AddPoints(location, p);
        }

        /// <summary>
        /// A graphic selected on its own gets a Rotator grip.
        /// </summary>
        internal override void OnSelectionChange(SketchObject sender, bool selected)
        {
            // The grip is added only when this object itself becomes selected, is not in a shape,
            // and the selection's Items list is empty.
            if (sender == this && selected && !InShape && ParentSketch != null && ParentSketch.Selection != null &&
                ParentSketch.Selection.Items.Count == 0)
            {
                new Rotator(this);
            }
            base.OnSelectionChange(sender, selected);
        }

        #region IRotatable

        public float Rotation
        {
            get { return rotation; }
            set
            {
                lock (this)
                {
                    Invalidate();
                    rotation = value;
                    Invalidate();
                }
                Modify("Rotated");
            }
        }

        public bool Rotating
        {
            get { return rotating; }
            set { rotating = value; }
        }

        public float RotatorHeight
        {
            // For a 100×40 graphic this is 100 / 2 + 20 = 70.
            get { return System.Math.Max(size.Width, size.Height) / 2 + 20; }
        }

        public PointF Origin
        {
            get { return location; }
        }

        public void RotateBy(PointF origin, float degrees)
        {
            // The centre turns about origin, and the rotation grows by the same degrees so the
            // graphic faces along with its group; each setter calls Modify separately.
            Location = Rotator.RotatePoint(location, origin, (float)Math.ConvertDegreesToRadians(degrees));
            Rotation = rotation + degrees;
        }

        /// <summary>
        /// Moves the graphic to its mirrored place; the graphic itself is not mirrored.
        /// </summary>
        public void FlipHorizontally(PointF? centerPoint)
        {
            // This mirrors the centre across the horizontal line through centerPoint: with y = 50
            // and Location.Y = 30, the new Y is 70. Without a centerPoint only the rotation is
            // negated.
            float y = centerPoint.HasValue ? centerPoint.Value.Y : location.Y;
            Location = new PointF(location.X, 2 * y - location.Y);
            Rotation = -rotation;
        }

        public void FlipVertically(PointF? centerPoint)
        {
            // This is the same mirror across the vertical line through centerPoint's X.
            float x = centerPoint.HasValue ? centerPoint.Value.X : location.X;
            Location = new PointF(2 * x - location.X, location.Y);
            Rotation = -rotation;
        }

        public PointF[] GetPointsForCentering()
        {
            return GetCorners();
        }

        #endregion

        public object Clone()
        {
            // A cloneable graphic is copied; any other graphic is shared by the original and the
            // clone.
            IGraphic copy = graphic is ICloneable ? (IGraphic)((ICloneable)graphic).Clone() : graphic;
            ContainerControl clone = new ContainerControl(null, copy);
            // Setting the fields directly skips the setters' Invalidate and Modify calls on an
            // object that has no parent.
            clone.location = location;
            clone.size = size;
            clone.rotation = rotation;
            return clone;
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            // Storing the graphic as object lets any serializable graphic type round-trip.
            // Deserialize reads back the same keys.
            info.AddValue("Graphic", graphic, typeof(object));
            info.AddValue("Location", location);
            info.AddValue("Size", size);
            info.AddValue("Rotation", rotation);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            graphic = (IGraphic)info.GetValue("Graphic", typeof(object));
            location = (PointF)info.GetValue("Location", typeof(PointF));
            size = (SizeF)info.GetValue("Size", typeof(SizeF));
            rotation = info.GetSingle("Rotation");
            base.Deserialize(info, context);
        }
    }
}
