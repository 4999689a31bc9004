using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PriveNex.Tools;
using Xunit;

namespace PriveNex.Tests
{
    [Collection("Settings")]
    public class InkTests
    {
        [Fact]
        public void InkToolTurnsWhatIsDrawnInTabletModeIntoADrawingKeptInTheFile()
        {
            TestPad pad = new TestPad();
            pad.Inking = true;
            pad.SketchTool = SketchTools.Ink;
            pad.Drag(70, 70, 140, 112);
            pad.Drag(70, 140, 140, 140);

            // The tool waits for a pause after the last stroke, then both become one drawing.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!pad.Document.Controls.OfType<InkObject>().Any() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Empty(pad.Document.Areas);
            string file = Path.GetTempFileName();
            pad.Document.Save(file);
            foreach (Sketch sketch in new[] { pad.Document, Sketch.OpenFromFile(file) })
            {
                InkObject ink = Assert.Single(sketch.Controls.OfType<InkObject>());
                Assert.True(ink.HitTest(new PointF(105, 91)));
                Assert.True(ink.HitTest(new PointF(105, 140)));
                Assert.False(ink.HitTest(new PointF(70, 112)));
            }
        }
    }
}
