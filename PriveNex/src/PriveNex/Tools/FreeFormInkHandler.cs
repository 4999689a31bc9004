/*
 * Turns the collected ink into one selected InkObject on the sketch pad, after saving an undo
 * point and clearing the selection.
 */
using System;
using Microsoft.Ink;
using PriveNex;
using System.Drawing;
namespace PriveNex.Tools
{
    public class FreeFormInkHandler : InkHandler
    {
        public FreeFormInkHandler()
        {
        }
        public override void HandleStrokes(SketchPad sketchPad, InkCollector collector)
        {
            System.Drawing.Point stageCenter = Math.RectangleCenter(collector.Ink.GetBoundingBox());
            collector.Renderer.InkSpaceToPixel(Graphics.FromHwnd(sketchPad.Handle), ref stageCenter);

            // The label counts strokes with a plural, e.g. "1 stroke" or "3 strokes", and the
            // point is taken before the new object is built.
            sketchPad.SaveUndoPoint("Inked Free Form (" + collector.Ink.Strokes.Count.ToString() + " stroke" + ((collector.Ink.Strokes.Count == 1) ? "" : "s") + ")");
            sketchPad.Document.DeselectAll();
            InkObject o = new InkObject(collector, sketchPad);
            o.Selected = true;
        }
    }
}
