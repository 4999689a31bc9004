using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace PriveNex
{
    /// <summary>
    /// A sketch object held at one location: the base of points, ruler ends, arc handles and the
    /// Rotator grip. Its hit area is sized in screen pixels, so it stays as easy to reach at any
    /// zoom.
    /// </summary>
    [Serializable]
    public class Handle : SketchObject
    {
        /// <summary>
        /// Half the side of the hit square, in screen pixels, for a width of 1. Point.EndMoveFilter
        /// snaps to points up to 14 pixels away, so the hit area reaches that far.
        /// </summary>
        internal const float HitPixels = 14f;

        /// <summary>
        /// Diameter of the end and lined-up markers, in screen pixels.
        /// </summary>
        internal const float PulsePixels = 12f;

        private PointF location;

        [field: NonSerialized]
        internal event Action<PointF> LocationChanged;

        public Handle()
        {
        }

        public Handle(PointF location)
        {
            this.location = location;
        }

        public Handle(SketchObject parent, PointF location)
            : this(location)
        {
            StartConstructor();
            Parent = parent;
            EndConstructor();
        }

        public Handle(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Setting the same value does nothing; this is what ends the exchange between two
        /// connected points, which set each other's location.
        /// </summary>
        public PointF Location
        {
            get { return location; }
            set
            {
                if (location == value)
                    return;
                lock (this)
                {
                    Invalidate();
                    location = value;
                    Invalidate();
                }
                OnLocationChanged(value);
            }
        }

        protected virtual void OnLocationChanged(PointF location)
        {
            if (LocationChanged != null)
            {
                LocationChanged(location);
            }
        }

        /// <summary>
        /// A square around Location, HitPixels * width screen pixels to each side.
        /// </summary>
        internal RectangleF GetHitTestBounds(float width)
        {
            float half = HitPixels * width / GetMagnification();
            return new RectangleF(location.X - half, location.Y - half, 2 * half, 2 * half);
        }

        /// <summary>
        /// Diameter, in sketch units, of a marker that is PulsePixels wide on screen.
        /// </summary>
        internal float GetPulseSize()
        {
            return PulsePixels / GetMagnification();
        }

        internal override RectangleF Bounds
        {
            get
            {
                if (Deserializing || !Visible) return RectangleF.Empty;
                float pulse = GetPulseSize();
                RectangleF pulseBounds = new RectangleF(location.X - pulse / 2, location.Y - pulse / 2, pulse, pulse);
                return RectangleF.Union(GetHitTestBounds(1), pulseBounds);
            }
        }

        internal override bool HitTest(PointF p)
        {
            return GetHitTestBounds(1).Contains(p);
        }

        public override void MoveBy(PointF p)
        {
            Location = Math.AddPoints(Location, p);
        }

        internal override void Serialize(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Location", location);
            base.Serialize(info, context);
        }

        internal override void Deserialize(SerializationInfo info, StreamingContext context)
        {
            location = (PointF)info.GetValue("Location", typeof(PointF));
            base.Deserialize(info, context);
        }
    }
}
