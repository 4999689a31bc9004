// Stand-in for Microsoft.Ink's InkCollector and Renderer (see Ink.cs): the mouse's left button,
// pressed, moved and released on the window, draws a stroke.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    public delegate void InkCollectorStrokeEventHandler(object sender, InkCollectorStrokeEventArgs e);

    public class InkCollectorStrokeEventArgs : EventArgs
    {
        private readonly Stroke stroke;

        public InkCollectorStrokeEventArgs(Stroke stroke)
        {
            this.stroke = stroke;
        }

        /// <summary>
        /// The stroke just drawn, already in the collector's Ink.
        /// </summary>
        public Stroke Stroke
        {
            get { return stroke; }
        }
    }

    /// <summary>
    /// Collects strokes drawn on a window into its Ink while enabled, and shows them on the window
    /// until they are deleted.
    /// </summary>
    public class InkCollector
    {
        private readonly Ink ink = new Ink();
        private readonly Renderer renderer = new Renderer();
        private readonly Control control;
        private readonly List<Point> points = new List<Point>();
        private bool enabled = false;
        private bool collectingInk = false;

        public InkCollector(Control control)
        {
            this.control = control;
            control.MouseDown += Control_MouseDown;
            control.MouseMove += Control_MouseMove;
            control.MouseUp += Control_MouseUp;
            control.Paint += Control_Paint;
        }

        /// <summary>
        /// Raised when a stroke is finished.
        /// </summary>
        public event InkCollectorStrokeEventHandler Stroke;

        /// <summary>
        /// Whether strokes are collected; a stroke under way when this turns off is dropped.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (!enabled && collectingInk)
                {
                    collectingInk = false;
                    control.Invalidate();
                }
            }
        }

        /// <summary>
        /// True while a stroke is being drawn.
        /// </summary>
        public bool CollectingInk
        {
            get { return collectingInk; }
        }

        /// <summary>
        /// The window the ink is collected on.
        /// </summary>
        public IntPtr Handle
        {
            get { return control.Handle; }
        }

        public Ink Ink
        {
            get { return ink; }
        }

        public Renderer Renderer
        {
            get { return renderer; }
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (!enabled || e.Button != MouseButtons.Left)
                return;
            points.Clear();
            points.Add(e.Location);
            collectingInk = true;
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (!collectingInk || e.Location == points[points.Count - 1])
                return;
            using (Graphics graphics = control.CreateGraphics())
            {
                renderer.Draw(graphics, new Point[] { points[points.Count - 1], e.Location });
            }
            points.Add(e.Location);
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            if (!collectingInk || e.Button != MouseButtons.Left)
                return;
            if (e.Location != points[points.Count - 1])
                points.Add(e.Location);
            collectingInk = false;
            Stroke stroke = ink.CreateStroke(points.ToArray());
            if (Stroke != null)
                Stroke(this, new InkCollectorStrokeEventArgs(stroke));
        }

        /// <summary>
        /// The window's repaint covers the ink, so it is drawn again.
        /// </summary>
        private void Control_Paint(object sender, PaintEventArgs e)
        {
            renderer.Draw(e.Graphics, ink.Strokes);
            if (collectingInk)
                renderer.Draw(e.Graphics, points.ToArray());
        }
    }

    /// <summary>
    /// Draws strokes, and converts ink-space coordinates to pixels. Ink space is the window's pixel
    /// space here, so the points stay as they are.
    /// </summary>
    public class Renderer
    {
        public void Draw(Graphics graphics, Strokes strokes)
        {
            foreach (Stroke stroke in strokes)
            {
                Draw(graphics, stroke.GetPoints());
            }
        }

        internal void Draw(Graphics graphics, Point[] points)
        {
            using (Pen pen = new Pen(Color.Black, 2))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                if (points.Length > 1)
                    graphics.DrawLines(pen, points);
            }
        }

        public void InkSpaceToPixel(Graphics graphics, ref Point point)
        {
        }
    }
}
