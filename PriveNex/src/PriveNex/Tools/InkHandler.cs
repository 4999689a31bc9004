/*
 * Base ink handler whose default turns a set of strokes into one press-and-release of the sketch
 * pad's current tool; it also offers a hit test on where the ink began.
 */
using Microsoft.Ink;
using PriveNex;
using System.Drawing;
using PriveNex.Tools;

namespace PriveNex.Tools
{
    public class InkHandler
    {
        public virtual void HandleStrokes(SketchPad sketchPad, InkCollector collector)
        {
            // Only the last stroke's last point and the first stroke's first point are used, so
            // anything drawn between them is ignored, and at least one stroke is needed.
            Stroke stroke = collector.Ink.Strokes[collector.Ink.Strokes.Count - 1];
            System.Drawing.Point[] points = stroke.GetPoints();
            System.Drawing.Point p1 = collector.Ink.Strokes[0].GetPoint(0);

            collector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(sketchPad.Handle), ref p1);

            System.Drawing.Point p2 = stroke.GetPoint(stroke.GetPoints().Length - 1);
            collector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(sketchPad.Handle), ref p2);

            // Location is set before Down and SnapLocation before Up, so the tool presses at the
            // ink's start and releases at its end; both points go from ink space to pixels to
            // sketch coordinates.
            sketchPad.CurrentTool.Location = sketchPad.SketchPadPointToSketchPoint(p1);
            sketchPad.CurrentTool.Down(true);
            sketchPad.CurrentTool.SnapLocation = sketchPad.SketchPadPointToSketchPoint(p2);
            sketchPad.CurrentTool.Up();
        }

        protected SketchObject HitTest(SketchPad sketchPad, InkCollector collector)
        {
            System.Drawing.Point p = collector.Ink.Strokes[0].GetPoint(0);
            // Converted with the collector's window, whereas HandleStrokes uses the sketch pad's.
            collector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(collector.Handle), ref p);

            // The empty array excludes no objects from the search.
            return PointScreen.GetObjectAtPoint(sketchPad.Document, sketchPad.SketchPadPointToSketchPoint(p), false, new SketchObject[0], sketchPad.Magnification);
        }
    }
}
