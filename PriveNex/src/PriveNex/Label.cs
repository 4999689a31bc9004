/*
 * Keeps a label's text, font, colour, place and turn, and an anchor made of an offset location,
 * angle and adjustment. Each setter that changes the look or place repaints, clears the cached
 * layout and calls Modify, and setting an unchanged value does nothing. EnsureLayout measures the
 * text once per change on a shared measuring surface and builds the frame paths used by bounds,
 * hit testing and the selection outline. Turning and flipping go through Location and Rotation, so
 * the anchor stays in step with the place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

namespace PriveNex
{
    /// <summary>
    /// A line of text on the sketch, drawn centred on Location and turned by Rotation degrees:
    /// wall and area dimensions, area names, ruler lengths and notes.
    /// The Offset* members place the label relative to an anchor: Location = OffsetLocation plus
    /// OffsetLocationAdjustment turned by OffsetAngleInDegrees (counter-clockwise on screen), so
    /// an adjustment (x, y) is x along the anchor's direction and y across it.
    /// </summary>
    [Serializable]
    public class Label : SketchObject, ICloneable, IRotatable, IFontFormattable
    {
        /// <summary>
        /// Space between the text and its frame, in sketch units.
        /// </summary>
        private const float Padding = 2f;
        /// <summary>
        /// How far the shadow frame spreads past the text frame on each side, in sketch units; the
        /// shadow is also shifted by half of this.
        /// </summary>
        private const float ShadowSize = 6f;

        /// <summary>
        /// A 1 by 1 bitmap's Graphics shared by all labels only for measuring text; EnsureLayout
        /// locks it so two threads never measure on it at once.
        /// </summary>
        private static readonly Graphics measuringGraphics = Graphics.FromImage(new Bitmap(1, 1));

        private string text = "";
        private Font font = new Font("Arial", 8);
        private Color fontColor = Color.Black;
        private PointF location = PointF.Empty;
        private float rotation = 0;
        private bool rotating = false;
        /// <summary>
        /// The anchor point the adjustment is measured from; Location is derived from it and kept
        /// in step by each placement setter.
        /// </summary>
        private PointF offsetLocation = PointF.Empty;
        private float offsetAngleInDegrees = 0;
        /// <summary>
        /// (x, y) along and across the anchor direction before turning; see TurnedAdjustment.
        /// </summary>
        private PointF offsetLocationAdjustment = PointF.Empty;

        /// <summary>
        /// Frames worked out from the text, font, location and rotation: the text frame, a frame
        /// just inside it and a larger one for a shadow.
        /// </summary>
        [NonSerialized]
        protected GraphicsPath shadowBounds = new GraphicsPath();
        [NonSerialized]
        protected GraphicsPath textBounds = new GraphicsPath();
        [NonSerialized]
        protected GraphicsPath innerTextBounds = new GraphicsPath();
        /// <summary>
        /// Measured size of the text, filled in by EnsureLayout; read it through Height or after
        /// EnsureLayout.
        /// </summary>
        [NonSerialized]
        protected float height = 0;
        [NonSerialized]
        private float width = 0;
        /// <summary>
        /// False after any change to text, font, place or turn; EnsureLayout rebuilds the frames
        /// and sets it true.
        /// </summary>
        [NonSerialized]
        private bool layoutDone = false;

        public Label()
        {
        }

        public Label(SketchObject parent)
        {
            StartConstructor();
            Parent = parent;
            EndConstructor();
        }

        /// <summary>
        /// Copies the text, look and place of another label; the copy has no parent.
        /// </summary>
        public Label(Label copy)
        {
            StartConstructor();
            text = copy.text;
            // The font is cloned so the copy holds its own Font object.
            font = (Font)copy.font.Clone();
            fontColor = copy.fontColor;
            location = copy.location;
            rotation = copy.rotation;
            offsetLocation = copy.offsetLocation;
            offsetAngleInDegrees = copy.offsetAngleInDegrees;
            offsetLocationAdjustment = copy.offsetLocationAdjustment;
            // The copy keeps the same visibility.
            _visible = copy.Visible;
            EndConstructor();
        }

        public Label(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #region Text and font

        [Description("Gets or sets the text of the label.")]
        public string Text
        {
            get { return text; }
            set
            {
                // Null is stored as an empty string, so text is never null for the length checks
                // in layout, hit testing and drawing.
                if (value == null) value = "";
                // An unchanged value returns before any repaint or Modify.
                if (value == text) return;
                lock (this)
                {
                    Invalidate();
                    text = value;
                    // Cleared inside the lock, between the two repaints, so the next layout is
                    // built from the new text.
                    layoutDone = false;
                    Invalidate();
                }
                Modify("Text Changed");
            }
        }

        public void AddText(string s)
        {
            // Goes through Text, so appending an empty string changes nothing and a real change is
            // recorded as "Text Changed".
            Text = Text + s;
        }

        public Font Font
        {
            get { return font; }
            set
            {
                // Null is ignored, and an equal font is a no-op.
                if (value == null || value.Equals(font)) return;
                lock (this)
                {
                    Invalidate();
                    font = value;
                    layoutDone = false;
                    Invalidate();
                }
                Modify(Constants.ModifyConstants.LABEL_FONT_CHANGED);
            }
        }

        public Color FontColor
        {
            get { return fontColor; }
            set
            {
                // Colour does not affect the size, so the layout is kept.
                if (value == fontColor) return;
                fontColor = value;
                Invalidate();
                Modify(Constants.ModifyConstants.LABEL_FONT_CHANGED);
            }
        }

        /// <summary>
        /// Height of the text in sketch units.
        /// </summary>
        public float Height
        {
            get
            {
                EnsureLayout();
                return height;
            }
        }

        #endregion

        #region Placement

        /// <summary>
        /// The centre of the text.
        /// </summary>
        public PointF Location
        {
            get { return location; }
            set
            {
                // Works the anchor back from the new centre so OffsetLocation plus the turned
                // adjustment still equals Location. Example: angle 0, adjustment (5, 0), Location
                // set to (10, 10) gives OffsetLocation (5, 10).
                offsetLocation = Math.SubtractPoints(value, TurnedAdjustment());
                SetLocation(value);
            }
        }

        public PointF OffsetLocation
        {
            get { return offsetLocation; }
            set
            {
                offsetLocation = value;
                // Each anchor setter works out the centre again from all three anchor values.
                SetLocation(Math.AddPoints(offsetLocation, TurnedAdjustment()));
            }
        }

        /// <summary>
        /// Direction of the anchor in degrees, counter-clockwise on screen, as Line.AngleAsDegrees.
        /// </summary>
        public float OffsetAngleInDegrees
        {
            get { return offsetAngleInDegrees; }
            set
            {
                offsetAngleInDegrees = value;
                SetLocation(Math.AddPoints(offsetLocation, TurnedAdjustment()));
            }
        }

        public PointF OffsetLocationAdjustment
        {
            get { return offsetLocationAdjustment; }
            set
            {
                offsetLocationAdjustment = value;
                SetLocation(Math.AddPoints(offsetLocation, TurnedAdjustment()));
            }
        }

        private PointF TurnedAdjustment()
        {
            // Turns (x, y) by the angle in a y-down system. Example: 90 degrees turns (5, 0) into
            // (0, -5), five units up the screen, which is counter-clockwise as seen.
            double a = Math.ConvertDegreesToRadians(offsetAngleInDegrees);
            float x = offsetLocationAdjustment.X;
            float y = offsetLocationAdjustment.Y;
            return new PointF(
                (float)(x * System.Math.Cos(a) + y * System.Math.Sin(a)),
                (float)(-x * System.Math.Sin(a) + y * System.Math.Cos(a)));
        }

        private void SetLocation(PointF value)
        {
            // An equal place returns early, so an anchor change that leaves the centre where it
            // was records nothing.
            if (value == location) return;
            lock (this)
            {
                Invalidate();
                location = value;
                layoutDone = false;
                Invalidate();
            }
            Modify("Moved Label");
        }

        public override void MoveBy(PointF p)
        {
            // Goes through Location so the anchor moves with the label.
            Location = Math.AddPoints(Location, p);
        }

        #endregion

        #region Layout and drawing

        /// <summary>
        /// Rebuilds the three frames when the text, font, place or turn changed.
        /// </summary>
        private void EnsureLayout()
        {
            // Cached: later reads skip the work until a setter clears the flag.
            if (layoutDone) return;
            SizeF size;
            lock (measuringGraphics)
            {
                // An empty label is measured as a single space so it still gets one line's height;
                // its width is then set to 0.
                size = measuringGraphics.MeasureString(text.Length == 0 ? " " : text, font);
            }
            width = text.Length == 0 ? 0 : size.Width;
            height = size.Height;

            // Centred on location and padded on all sides. Example: width 40 and height 12 at
            // (100, 50) give a frame at (78, 42) of 44 by 16.
            RectangleF frame = new RectangleF(location.X - width / 2 - Padding, location.Y - height / 2 - Padding, width + 2 * Padding, height + 2 * Padding);
            // One unit in from the frame on each side: in the example, (79, 43) at 42 by 14.
            RectangleF inner = RectangleF.Inflate(frame, -Padding / 2, -Padding / 2);
            // Six units out on each side, then moved 3 right and down: in the example, (75, 39) at
            // 56 by 28.
            RectangleF shadow = RectangleF.Inflate(frame, ShadowSize, ShadowSize);
            shadow.Offset(ShadowSize / 2, ShadowSize / 2);

            Matrix turn = new Matrix();
            // All three frames are turned about the text centre by the label's rotation.
            turn.RotateAt(rotation, location);
            textBounds = PathOf(frame, turn);
            innerTextBounds = PathOf(inner, turn);
            shadowBounds = PathOf(shadow, turn);
            layoutDone = true;
        }

        private static GraphicsPath PathOf(RectangleF rect, Matrix turn)
        {
            GraphicsPath path = new GraphicsPath();
            // A RectangleF cannot hold a turn, so each frame is kept as a path and the matrix is
            // applied to it.
            path.AddRectangle(rect);
            path.Transform(turn);
            return path;
        }

        internal override RectangleF Bounds
        {
            get
            {
                if (Deserializing || !Visible) return RectangleF.Empty;
                EnsureLayout();
                // The axis-aligned box round the turned text frame, so a turned label's bounds can
                // be larger than its text.
                return textBounds.GetBounds();
            }
        }

        /// <summary>
        /// Only text can be hit: an empty label, such as an open area's, is passed over.
        /// </summary>
        internal override bool HitTest(PointF p)
        {
            EnsureLayout();
            // IsVisible tests the turned frame itself, not its box.
            return text.Length > 0 && textBounds.IsVisible(p);
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            EnsureLayout();
            if (Visible && text.Length > 0)
            {
                GraphicsState state = e.Graphics.Save();
                // Translating to the centre and then turning means the text, drawn at minus half
                // its size, lands centred on location at the label's angle.
                e.Graphics.TranslateTransform(location.X, location.Y);
                e.Graphics.RotateTransform(rotation);
                using (SolidBrush brush = new SolidBrush(fontColor))
                {
                    SafeDrawing.SafeDrawString(e, text, font, brush, -width / 2, -height / 2);
                }
                // Restored so the translation and turn do not carry over to objects drawn after
                // this one.
                e.Graphics.Restore(state);
            }
            // When selected on screen the outline is drawn even for a hidden or empty label;
            // dividing by the magnification keeps it one screen pixel wide.
            if (Selected && !e.Printing)
            {
                using (Pen pen = new Pen(Constants.DefaultSelectedItemColor, 1 / GetMagnification()))
                {
                    e.Graphics.DrawPath(pen, textBounds);
                }
            }
            base.OnDraw(e);
        }

        #endregion

        #region Selection

        /// <summary>
        /// A label selected on its own gets a Rotator grip; the selection removes grips again once
        /// it holds more than one item.
        /// </summary>
        internal override void OnSelectionChange(SketchObject sender, bool selected)
        {
            // Reacts only to this label's own selection, not inside a shape, and only when the
            // sketch's selection lists no items at the time of this call.
            if (sender == this && selected && !InShape && ParentSketch != null && ParentSketch.Selection != null &&
                ParentSketch.Selection.Items.Count == 0)
            {
                // The Rotator is built with this label and is not stored here.
                new Rotator(this);
            }
            base.OnSelectionChange(sender, selected);
        }

        #endregion

        #region IRotatable

        /// <summary>
        /// Turn of the text in degrees, clockwise on screen.
        /// </summary>
        public float Rotation
        {
            get { return rotation; }
            set
            {
                // An unchanged angle returns early with no repaint or Modify.
                if (value == rotation) return;
                lock (this)
                {
                    Invalidate();
                    rotation = value;
                    layoutDone = false;
                    Invalidate();
                }
                Modify("Rotated Label");
            }
        }

        [Browsable(false)]
        public bool Rotating
        {
            get { return rotating; }
            set { rotating = value; }
        }

        [Browsable(false)]
        public virtual float RotatorHeight
        {
            // Half the text height reaches from the centre to the top edge; 15 more places the
            // grip beyond it. Virtual so subclasses can change it.
            get { return Height / 2 + 15; }
        }

        [Browsable(false)]
        public PointF Origin
        {
            get { return location; }
        }

        public void RotateBy(PointF origin, float degrees)
        {
            // Moves the centre about origin first (RotatePoint takes radians), then adds the
            // angle; with origin equal to location only the angle changes. Going through Location
            // keeps the anchor in step.
            Location = Rotator.RotatePoint(location, origin, (float)Math.ConvertDegreesToRadians(degrees));
            Rotation = rotation + degrees;
        }

        /// <summary>
        /// Mirrors the place across the horizontal line through the centre (the label's own place
        /// by default). The text stays readable, so its turn is only mirrored.
        /// </summary>
        public void FlipHorizontally(PointF? centerPoint)
        {
            float y = centerPoint.HasValue ? centerPoint.Value.Y : location.Y;
            Location = new PointF(location.X, 2 * y - location.Y);
            // Negating the angle mirrors the slant: 30 degrees becomes -30, and flipping twice
            // gives back 30.
            Rotation = -rotation;
        }

        public void FlipVertically(PointF? centerPoint)
        {
            float x = centerPoint.HasValue ? centerPoint.Value.X : location.X;
            Location = new PointF(2 * x - location.X, location.Y);
            // As FlipHorizontally, across the vertical line at x: a place at x = 4 about x = 10
            // goes to 16.
            Rotation = -rotation;
        }

        public PointF[] GetPointsForCentering()
        {
            // A single point, so the label counts by its centre when a group turns.
            return new PointF[] { location };
        }

        #endregion

        public virtual object Clone()
        {
            // Virtual so subclasses can return their own type.
            return new Label(this);
        }

        #region Serialization

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Text", text);
            info.AddValue("Font", font, typeof(Font));
            info.AddValue("FontColor", fontColor);
            info.AddValue("Location", location);
            info.AddValue("Rotation", rotation);
            info.AddValue("OffsetLocation", offsetLocation);
            info.AddValue("OffsetAngleInDegrees", offsetAngleInDegrees);
            info.AddValue("OffsetLocationAdjustment", offsetLocationAdjustment);
            // Visibility is stored with the rest, as the copy constructor also carries it.
            info.AddValue("Visible", _visible);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            // A null text read back becomes empty, as the Text setter would make it.
            text = info.GetString("Text") ?? "";
            font = (Font)info.GetValue("Font", typeof(Font));
            fontColor = (Color)info.GetValue("FontColor", typeof(Color));
            location = (PointF)info.GetValue("Location", typeof(PointF));
            rotation = info.GetSingle("Rotation");
            offsetLocation = (PointF)info.GetValue("OffsetLocation", typeof(PointF));
            offsetAngleInDegrees = info.GetSingle("OffsetAngleInDegrees");
            offsetLocationAdjustment = (PointF)info.GetValue("OffsetLocationAdjustment", typeof(PointF));
            _visible = info.GetBoolean("Visible");
            // Fresh paths and a cleared flag, so the frames are rebuilt from the loaded values on
            // first use.
            shadowBounds = new GraphicsPath();
            textBounds = new GraphicsPath();
            innerTextBounds = new GraphicsPath();
            layoutDone = false;
            base.Deserialize(info, context);
        }

        #endregion
    }
}
