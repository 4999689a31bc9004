/*
 * Draws a hatched rectangle, 5 units wide, around the bounds its IStretchable parent had at
 * construction, reports those captured bounds as its own, and then lets base drawing continue to
 * its children.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PriveNex
{
    class Stretcher : SketchObject
    {
        public Stretcher()            
        {
        }

        public Stretcher(IStretchable parent)            
        {
            _ParentBounds = ((SketchObject)parent).Bounds;
            Parent = (SketchObject)parent;
        }

        private RectangleF _ParentBounds;
        internal override RectangleF Bounds
        {
            get
            {
                return _ParentBounds;
            }
        }

        internal override void OnDraw(SketchDrawEventArgs e)
        {
            e.Graphics.DrawRectangle(new Pen(
                new HatchBrush(HatchStyle.Percent60, Color.Black), 5), _ParentBounds.X, _ParentBounds.Y,
                _ParentBounds.Width, _ParentBounds.Height);
            base.OnDraw(e);
        }
    }
}
