/*
 * Draws and hit-tests a round handle at a point of a sketch object, sized by Width, and serializes
 * that width along with the base handle data. One static switch, DISABLE_ARCING, turns the handle
 * off for every instance at once. While it is set, drawing returns early, Selected reads false and
 * ignores writes, and Bounds is empty. Hit testing does not check the switch and always uses
 * GetHitTestBounds with the current width.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using PriveNex.Symbols;
using System.Runtime.Serialization;

namespace PriveNex
{
    [Serializable]
    public class ArcHandle : Handle, ISerializable
    {
        private float width = 1;

        public ArcHandle(SketchObject parent, PointF location) : base(parent, location) 
        {
            StartConstructor();
            EndConstructor();
        }

        public ArcHandle(SerializationInfo info, StreamingContext context) : base(info, context )
        {
            StartConstructor();
            EndConstructor();
        }

        public float Width
        {
            get
            {
                return width;
            }
            set
            {
                lock (this)
                {
                    // Invalidating before and after the change repaints both the old and the new
                    // extent, so a shrinking handle leaves no stale pixels behind.
                    Invalidate();
                    this.width = value;
                    Invalidate();
                }
            }
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            // Returning here also skips base.OnDraw, so no part of the handle is painted while
            // arcing is off.
            if (ArcHandle.DISABLE_ARCING)
                    return;

            // The debug outline shows the hit-test area as a thin ellipse, except when the owning
            // sketch is a Symbol.
            if ((e.Debug.Bounds || ApplicationSettings.DebugDrawBounds) && (ParentSketch is Symbol) == false)
            {
                RectangleF hitBounds = GetHitTestBounds(this.Width);
                Pen p = new Pen(Constants.DefaultSelectedItemColor);
                p.Width = 0.1f;
                e.Graphics.DrawEllipse(p, hitBounds);
            }
            // Handles inside a shape, and all printed output, show no dot.
            if (!InShape && !e.Printing)
            {
                if (Selected)
                {
                    SolidBrush brush = new SolidBrush(Constants.DefaultSelectedItemColor);
                    float pulseSize = GetPulseSize();
                    // The pulse circle is centred on Location: its corner is offset by half its
                    // size on each axis.
                    e.Graphics.FillEllipse(brush, Location.X - pulseSize / 2, Location.Y - pulseSize / 2, pulseSize, pulseSize);
                }

                // The blue dot spans four widths and is centred on Location. With Width 1 it is a
                // 4 by 4 ellipse whose corner is two units up and left of the point.
                e.Graphics.FillEllipse(new SolidBrush(Color.Blue), this.Location.X - this.Width * 2, this.Location.Y - this.Width * 2, this.Width * 4, this.Width * 4);
            }

            base.OnDraw(e);
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            // Width is written before the base data, and Deserialize reads it back in the same
            // order.
            info.AddValue("Width", this.Width);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            // Assigning through the property invalidates the handle, just as a live width change
            // does.
            this.Width = info.GetSingle("Width");
            base.Deserialize(info, context);
        }

        /// <summary>
        /// This is set in CreateSketchLOD0, after creation of the control root sketch.
        /// </summary>
        public static bool DISABLE_ARCING = false;

        public override bool Selected
        {
            get
            {
                if (ArcHandle.DISABLE_ARCING) // We only want the map to arc geo features so they can be snapped.  Control Sketches don't arc endpoints.
                    return false;
                else
                    return base.Selected;
            }
            set
            {
                if (ArcHandle.DISABLE_ARCING) // We only want the map to arc geo features so they can be snapped.  Control Sketches don't arc endpoints.
                    return;
                else
                    base.Selected = value;
            }
        }

        internal override RectangleF Bounds
        {
            get
            {
                if (ArcHandle.DISABLE_ARCING)
                {
                    return RectangleF.Empty;
                }
                else
                {
                    RectangleF retRect = base.Bounds;
                    return retRect;
                }
            }
        }

        internal override bool HitTest(PointF p)
        {
            return GetHitTestBounds(this.Width).Contains(p);
        }
    }
}
