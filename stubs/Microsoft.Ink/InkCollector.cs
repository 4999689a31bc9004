// Stand-in for Microsoft.Ink's InkCollector and Renderer (see Ink.cs).
using System;
using System.Drawing;

namespace Microsoft.Ink
{
    /// <summary>
    /// Collects strokes drawn on a window into its Ink.
    /// </summary>
    public class InkCollector
    {
        private readonly Ink ink = new Ink();
        private readonly Renderer renderer = new Renderer();
        private IntPtr handle = IntPtr.Zero;
        private bool collectingInk = false;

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
            get { return handle; }
        }

        public Ink Ink
        {
            get { return ink; }
        }

        public Renderer Renderer
        {
            get { return renderer; }
        }
    }

    /// <summary>
    /// Converts ink-space coordinates to pixels. Ink space is the window's pixel space here, so the
    /// points stay as they are.
    /// </summary>
    public class Renderer
    {
        public void InkSpaceToPixel(IntPtr hwnd, ref Point point)
        {
        }

        public void InkSpaceToPixel(Graphics graphics, ref Point point)
        {
        }
    }
}
