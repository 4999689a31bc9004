/*
 * Paints a filled red circle of Size units, centred on Location, within the sketch passed to the
 * constructor. Changing either property repaints both the old and the new area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PriveNex
{
    class DebugObject: SketchObject
    {
        PointF location = new PointF(0, 0);
        float size = 3;

        public DebugObject(PointF location, Sketch sketch)
        {
            this.Parent = sketch;
            this.location = location;
        }

        public PointF Location
        {
            get 
            {
                return location;
            }
            set
            {
                lock (this)
                {
                    // Invalidate runs before and after the assignment, so the area at the old
                    // location is cleared and the new one is drawn.
                    Invalidate();
                    location = value;
                    Invalidate();
                }
            }
        }

        public float Size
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
            
            }
        }
        
        internal override RectangleF Bounds
        {
            get 
            {
                // The square is centred on the location. Location (10,10) with size 3 gives a 3 by
                // 3 rectangle starting at (8.5,8.5), which also bounds the drawn circle.
                return new RectangleF(
                    location.X - size / 2, 
                    location.Y - size / 2,
                    size, 
                    size);
            }
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            e.Graphics.FillEllipse(new SolidBrush(Color.Red), Bounds);
            base.OnDraw(e);
        }

    }
}
