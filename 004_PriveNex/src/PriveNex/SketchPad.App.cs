using System;
using System.ComponentModel;
using System.Windows.Forms;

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

        /// <summary>
        /// Whether the pad takes pen strokes (tablet mode) for the tools that read ink. The ink
        /// stand-in here receives no strokes.
        /// </summary>
        [DefaultValue(false)]
        public bool Inking { get; set; }
    }
}
