using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// Error information for support: today's log of the errors PriveNex met, and the state of the
    /// sketch on the pad.
    /// </summary>
    internal class DebugWindow : Form
    {
        public DebugWindow(SketchPad sketchPad)
        {
            Text = "Error Information";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 400);

            string file = RSLogging.GetLogFile();
            TextBox log = new TextBox();
            log.Multiline = true;
            log.ReadOnly = true;
            log.ScrollBars = ScrollBars.Both;
            log.Dock = DockStyle.Fill;
            log.Text = "Log: " + file + Environment.NewLine
                + "Tool: " + sketchPad.SketchTool + ", areas: " + sketchPad.Document.Areas.Count
                + ", magnification: " + sketchPad.Magnification + Environment.NewLine + Environment.NewLine
                + GetDebugMessages();

            Controls.Add(log);
        }

        /// <summary>
        /// Today's log of the errors PriveNex met.
        /// </summary>
        public static string GetDebugMessages()
        {
            string file = RSLogging.GetLogFile();
            return File.Exists(file) ? File.ReadAllText(file) : "No errors were logged today.";
        }
    }
}
