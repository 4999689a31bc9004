/*
 * Creates a Note at the centre of the ink's bounding box, using the strokes' ToString text, after
 * saving an undo point named with that text.
 */
using System;
using Microsoft.Ink;
using PriveNex;
using System.Drawing;

namespace PriveNex.Tools
{
	class LabelNewInkHandler : InkHandler
    {
        public override void HandleStrokes(SketchPad sketchPad, InkCollector collector)
        {
            System.Drawing.Point stageCenter = Math.RectangleCenter(collector.Ink.GetBoundingBox());
            // The graphics object is disposed once the centre has been converted to pixels.
            using (Graphics g = sketchPad.CreateGraphics())
                collector.Renderer.InkSpaceToPixel(g, ref stageCenter);

            sketchPad.SaveUndoPoint("Inked Note: " + collector.Ink.Strokes.ToString());
            Note l = new Note(sketchPad.Document, sketchPad.SketchPadPointToSketchPoint(stageCenter), collector.Ink.Strokes.ToString());
        }
	}
}
