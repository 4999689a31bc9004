/*
 * Replaces the given label's Text with the string that the collected Strokes return from ToString;
 * the sketch pad is not used.
 */
using Microsoft.Ink;
using PriveNex;
using System.Diagnostics;

namespace PriveNex.Tools
{
    public class LabelEditingInkHandler : InkHandler
    {
        private Label label;

        public LabelEditingInkHandler(Label label)
        {
            this.label = label;
        }

        public override void HandleStrokes(SketchPad sketchPad, InkCollector collector)
        {
            Debug.WriteLine("INK HANDLE: LabelEdit");
            label.Text = collector.Ink.Strokes.ToString();
        }
    }
}
