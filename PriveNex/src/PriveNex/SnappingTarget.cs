/*
 * Places small circular markers on a sketch at positions derived from a source point and a second
 * point, so other geometry can line up with them. GenerateTargets builds one marker for each axis
 * and deletes any that would land on the source point, on its line's other end, or on an existing
 * marker. Each marker follows its source point through events: it recomputes its position when the
 * point moves and deletes itself when the point is deleted or its line is deselected. A third
 * kind, Bay, mirrors an angle across the source line and is drawn blue instead of red.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace PriveNex
{
    public class SnappingTarget : SketchObject
    {
        /// <summary>
        /// Chooses which formula ComputeLocation uses; Bay also switches the drawing colour to
        /// blue.
        /// </summary>
        public enum Alignment
        {
            X,
            Y,
            Bay
        }

        private Alignment m_alignment;
        private Point m_from;
        private Point m_to;

        /// <summary>
        /// Creates both axis markers first and decides afterwards which to delete, so no marker
        /// stays at a spot already covered.
        /// </summary>
        public static void GenerateTargets(Point from , Point to)
        {
            // don't do anything if the points are the same point
            if ( from == to)
                return;

            SnappingTarget stPathX = new SnappingTarget(from,to,Alignment.X);
            SnappingTarget stPathY = new SnappingTarget(from, to, Alignment.Y);

            // A marker sitting on either end of from's line adds nothing, so it is flagged for
            // deletion.
            bool deleteStPathX = ( stPathX.Location == from.Location || stPathX.Location == from.OtherPoint().Location );
            bool deleteStPathY = ( stPathY.Location == from.Location || stPathY.Location == from.OtherPoint().Location );

            // Skipping the two new markers stops each from matching itself; any other marker at
            // the same spot makes the new one a duplicate.
            foreach ( SketchObject o in from.ParentSketch.Controls )
            {
                if ( o is SnappingTarget && o != stPathX && o != stPathY )
                {
                    SnappingTarget st = (SnappingTarget) o;
                    if ( stPathX != null && ( st.Location == stPathX.Location ) )
                        deleteStPathX = true;
                    if ( stPathY != null && st.Location == stPathY.Location )
                        deleteStPathY = true;
                }
            }

            if ( deleteStPathX)
                stPathX.Delete();
            if ( deleteStPathY)
                stPathY.Delete();
        }

        /// <summary>
        /// Fields are assigned before SnappingAlignment, whose setter runs ComputeLocation and
        /// needs From and To.
        /// </summary>
        public SnappingTarget(Point from, Point to , Alignment alignment)
        {
            Parent = from.ParentSketch;
            m_from = from;
            m_to = to;
            from.ParentLine.SelectionChange += new PriveNex.SketchObject.SelectionChangeEventHandler(from_SelectionChange);
            from.LocationChanged += new Action<PointF>( from_LocationChanged );
            from.Deleted +=new Action<SketchObject>(from_Deleted);
            // Unsubscribing with new delegate instances works because delegates compare equal by
            // target and method; without it the source point would keep referencing and calling
            // this deleted marker.
            Deleted += delegate(SketchObject self)
            {
                from.ParentLine.SelectionChange -= new PriveNex.SketchObject.SelectionChangeEventHandler(from_SelectionChange);
                from.LocationChanged -= new Action<PointF>( from_LocationChanged );
                from.Deleted -= new Action<SketchObject>(from_Deleted);
            };
            SnappingAlignment = alignment;
            ComputeLocation();
        }

        void from_Deleted(SketchObject obj)
        {
            Delete();
        }

        void from_LocationChanged(PointF obj)
        {
            ComputeLocation();
        }

        /// <summary>
        /// Markers only live while their source line stays selected.
        /// </summary>
        void from_SelectionChange(SketchObject sender, bool selected)
        {
            if (!selected)
                Delete();
        }

        internal override RectangleF Bounds
        {
            // Hit area is 30 by 30 around the centre, larger than the 12-pixel circle drawn in
            // OnDraw.
            get { return new RectangleF(Location.X - 15, Location.Y - 15, 30, 30); }
        }

        private PointF m_Location = PointF.Empty;

        public PointF Location
        {
            get { return m_Location; }
            set
            {
                // Both old and new areas are invalidated so the marker is erased where it was and
                // painted where it goes; an equal value skips the repaint.
                if (m_Location == value)
                    return;
                lock (this)
                {
                    Invalidate();
                    m_Location = value;
                    Invalidate();
                }
            }
        }

        private bool m_Selected = false;

        public SnappingTarget.Alignment SnappingAlignment 
        {
            get { return m_alignment; }
            set 
            { 
                m_alignment = value;
                if ( value == Alignment.Bay )
                    color = Color.Blue;
                else
                    color = Color.Red;
                ComputeLocation();
            }
        }

        public Point From
        {
            get { return m_from; }
            set
            {
                m_from = value;
                ComputeLocation();
            }
        }

        public Point To
        {
            get { return m_to; }
            set
            {
                m_to = value;
                ComputeLocation();
            }
        }

        public bool Selected
        {
            get { return m_Selected; }
            set
            {
                if (m_Selected == value)
                    return;
                m_Selected = value;
                Invalidate();
            }
        }

        /// <summary>
        /// With From at (10,20) and To at (50,80), X gives (10,80) and Y gives (50,20), each a
        /// corner of the rectangle spanned by the two points.
        /// </summary>
        private void ComputeLocation()
        {
            if (From == null || To == null)
                return;

            switch ( SnappingAlignment)
            {
                case Alignment.X:
                    Location =  new PointF(From.X, To.Y);
                    break;
                case Alignment.Y:
                    Location = new PointF(To.X, From.Y);
                    break;
                case Alignment.Bay:
                    float distance = To.ParentLine.Length;
                    // This is 2B - A, with B the angle from from's other end to From and A the
                    // angle from the far end of the connected line to that other end, so A is
                    // mirrored about B; for A 30 and B 90 the result is 150 degrees.
                    double refAngle = -1.0 * (Math.DegreesToPoint(From.OtherPoint().ConnectedPoint.OtherPoint().Location, From.OtherPoint().Location) - Math.DegreesToPoint(From.OtherPoint().Location, From.Location)) + Math.DegreesToPoint(From.OtherPoint().Location, From.Location);
                    // The marker is placed at that angle from From, at a distance equal to the
                    // length of To's line.
                    Location = Math.PointAngleDistance(From.Location, (float)Math.ConvertDegreesToRadians(refAngle), distance);
                    break;
                
            }
        }

        private Color color = Color.Red;

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            // Alpha 150 when selected and 70 otherwise makes the fill stronger for the selected
            // marker.
            SolidBrush brush = new SolidBrush(Color.FromArgb(Selected ? 150 : 70, color));
            e.Graphics.FillEllipse(brush, Location.X - 6, Location.Y - 6, 12, 12);
            
            Pen pen = new Pen(color);
            e.Graphics.DrawEllipse(pen, Location.X - 6 , Location.Y - 6 , 12, 12);

            base.OnDraw(e);
        }

    }
}
