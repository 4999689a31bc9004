/*
 * Switches the sketch pad to the interior wall tool, then lets the base handler press and release
 * the current tool from the ink's first point to its last.
 */
using Microsoft.Ink;
using PriveNex;
using System.Diagnostics;

namespace PriveNex.Tools
{
    public class InteriorWallHandler : InkHandler
    {
        public override void HandleStrokes(SketchPad sketchPad, Microsoft.Ink.InkCollector collector)
        {
            Debug.WriteLine("INK HANDLE: InteriorWall");
            sketchPad.SketchTool = SketchTools.InteriorWall;
            base.HandleStrokes(sketchPad, collector);
        }
    }
}
