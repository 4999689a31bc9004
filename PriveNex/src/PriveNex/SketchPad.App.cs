using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Ink;

namespace PriveNex
{
    /// <summary>
    /// What the program's main control (EmbeddedSketch) asks of the pad besides its commands: a
    /// file named at the start, and the pen input of tablet mode.
    /// </summary>
    public partial class SketchPad
    {
        /// <summary>
        /// Shows the sketch in file (Open brings the file chosen here); a file that can't be read,
        /// or an unlicensed copy, gets the error message instead.
        /// </summary>
        public bool Open(string file)
        {
            Sketch sketch;
            try
            {
                sketch = Sketch.OpenFromFile(file);
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "Cannot Open", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (sketch == null)
                return false;
            Document = sketch;
            fileName = file;
            CenterAndFit();
            return true;
        }

        private InkCollector inkCollector;
        private bool inking;

        /// <summary>
        /// Whether the pad takes pen strokes (tablet mode) for the tools that read ink: while such
        /// a tool is in use, what is drawn on the pad is collected as ink and handed to the tool
        /// stroke by stroke, instead of as presses of the tool.
        /// </summary>
        [DefaultValue(false)]
        public bool Inking
        {
            get { return inking; }
            set
            {
                inking = value;
                if (inking && inkCollector == null)
                {
                    inkCollector = new InkCollector(this);
                    inkCollector.Stroke += InkCollector_Stroke;
                    ToolChanged += delegate { EnableInk(); };
                }
                EnableInk();
            }
        }

        private void EnableInk()
        {
            if (inkCollector != null)
                inkCollector.Enabled = inking && currentTool != null && currentTool.InkingSupported;
        }

        /// <summary>
        /// True while the pad's drawing goes to the tool as ink.
        /// </summary>
        private bool TakesInk
        {
            get { return inkCollector != null && inkCollector.Enabled; }
        }

        private void InkCollector_Stroke(object sender, InkCollectorStrokeEventArgs e)
        {
            currentTool.HandleStroke(inkCollector, e.Stroke);
        }
    }
}
