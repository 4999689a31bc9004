/*
 * Turns each collected stroke into its own exterior-wall press and release: the current tool goes
 * down at the stroke's first point and up at its last, after both points are scaled for screen
 * DPI. A static routine rebuilds snapping targets around the last placed point, using the snap
 * setting to decide which areas take part. A helper removes repeated integers from a list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Ink;
using PriveNex;
using PriveNex.Tools;

namespace PriveNex.Tools
{
    public class WallInkHandler : InkHandler
    {
        public override void HandleStrokes(SketchPad sketchPad, Microsoft.Ink.InkCollector collector)
        {
            if (sketchPad.SketchTool != SketchTools.ExteriorWall)
            {
                sketchPad.SketchTool = SketchTools.ExteriorWall;
            }
            // Unlike the base handler, each stroke gets its own press and release, so three
            // strokes give three press-and-release pairs.
            foreach (Stroke stroke in collector.Ink.Strokes)
            {
                System.Drawing.Point[] points = stroke.GetPoints();
                System.Drawing.Point p1 = stroke.GetPoint(0);

                collector.Renderer.InkSpaceToPixel(System.Drawing.Graphics.FromHwnd(sketchPad.Handle), ref p1);

                System.Drawing.Point p2 = stroke.GetPoint(stroke.GetPoints().Length - 1);
                collector.Renderer.InkSpaceToPixel(System.Drawing.Graphics.FromHwnd(sketchPad.Handle), ref p2);

                System.Drawing.PointF p3;

                using (System.Drawing.Graphics graphics = sketchPad.CreateGraphics())
                {
                    // Scale factors relative to 96 DPI: at 144 DPI each factor is 1.5, so pixel
                    // (100, 40) becomes (150, 60).
                    float dx = graphics.DpiX / 96.0f;
                    float dy = graphics.DpiY / 96.0f;
                    p1 = new System.Drawing.Point(Convert.ToInt32(p1.X * dx), Convert.ToInt32(p1.Y * dy));
                    p2 = new System.Drawing.Point(Convert.ToInt32(p2.X * dx), Convert.ToInt32(p2.Y * dy));
                }

                sketchPad.CurrentTool.Location = sketchPad.SketchPadPointToSketchPoint(p1);
                sketchPad.CurrentTool.Down(true);
                p3 = sketchPad.SketchPadPointToSketchPoint(p2);
                sketchPad.CurrentTool.SnapLocation = p3;
                sketchPad.CurrentTool.Up();
            }
        }

        /// <summary>
        /// Removes later repeats in place and keeps first occurrences, e.g. [3, 5, 3, 7] becomes
        /// [3, 5, 7]. After a removal, i steps back so the element that shifted into that slot is
        /// checked. An empty list runs no iterations.
        /// </summary>
        private void DeduplicateList(List<int> CombinedPolylineBezierCusps)
        {
            if (CombinedPolylineBezierCusps.Count == 1)
                return;

            for (int i = 1; i < CombinedPolylineBezierCusps.Count; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    if (CombinedPolylineBezierCusps[i] == CombinedPolylineBezierCusps[j])
                    {
                        CombinedPolylineBezierCusps.RemoveAt(i);
                        i--;
                    }
                }
            }

            return;
        }
        public static void UpdateSnappingTargets(Sketch sketch, Point lastPoint)
        {
            // Nothing is generated when snapping is off, when there is no last point, or when that
            // point's area is closed.
            if (ApplicationSettings.SnapPointOptions == ApplicationSettings.SnapPointReferenceSettings.None)
                return;

            if (lastPoint == null)
                return;

            //If last point is on a closed area it is not a target
            if (lastPoint.ParentArea.Continuous)
                return;

            // When the point that OtherPoint returns is joined to another point, a Bay-aligned
            // target is made between lastPoint and the OtherPoint of that connected point.
            if (lastPoint.OtherPoint().ConnectedPoint != null)
            {
                //We have some merging to do
                new SnappingTarget(lastPoint, lastPoint.OtherPoint().ConnectedPoint.OtherPoint(), SnappingTarget.Alignment.Bay);                    
            }

            //Okay, now add snapping targets
            foreach (Area sketchArea in sketch.Areas)
            {
                // With the Parallel setting, only lastPoint's own area is scanned; any other
                // setting that gets this far scans every area.
                if (ApplicationSettings.SnapPointOptions == ApplicationSettings.SnapPointReferenceSettings.Parallel)
                {
                    //Only create snapping targets for THIS area
                    if (sketchArea != lastPoint.ParentArea)
                        continue; //Move along
                }
                foreach (Line sketchLine in sketchArea.Lines)
                {
                    //Generate from Start
                    SnappingTarget.GenerateTargets(lastPoint, sketchLine.Start);

                    //Generate from End point IF biscector
                    if (sketchLine.End.ConnectedPoint == null)
                    {
                        SnappingTarget.GenerateTargets(lastPoint, sketchLine.End);
                    }
                }
            }
        }
    }
}
