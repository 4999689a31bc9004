// Stand-in for Microsoft.Ink, the Windows Tablet PC SDK, which no package serves: strokes kept
// as point lists in ink space, which here is the control's pixel space. Only the members
// PriveNex uses.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Ink
{
    /// <summary>
    /// The strokes collected so far.
    /// </summary>
    public class Ink
    {
        private readonly Strokes strokes = new Strokes();

        public Strokes Strokes
        {
            get { return strokes; }
        }

        public Stroke CreateStroke(Point[] points)
        {
            Stroke stroke = new Stroke(points);
            strokes.Add(stroke);
            return stroke;
        }

        public void DeleteStrokes()
        {
            strokes.Clear();
        }

        public Rectangle GetBoundingBox()
        {
            return strokes.GetBoundingBox();
        }
    }

    /// <summary>
    /// One pen-down to pen-up movement.
    /// </summary>
    public class Stroke
    {
        private readonly Point[] points;

        internal Stroke(Point[] points)
        {
            this.points = (Point[])points.Clone();
        }

        public Point[] GetPoints()
        {
            return (Point[])points.Clone();
        }

        public Point GetPoint(int index)
        {
            return points[index];
        }

        internal Rectangle GetBoundingBox()
        {
            if (points.Length == 0) return Rectangle.Empty;
            int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
            foreach (Point p in points)
            {
                left = System.Math.Min(left, p.X);
                top = System.Math.Min(top, p.Y);
                right = System.Math.Max(right, p.X);
                bottom = System.Math.Max(bottom, p.Y);
            }
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }
    }

    public class Strokes : IEnumerable<Stroke>
    {
        private readonly List<Stroke> list = new List<Stroke>();

        public int Count
        {
            get { return list.Count; }
        }

        public Stroke this[int index]
        {
            get { return list[index]; }
        }

        internal void Add(Stroke stroke)
        {
            list.Add(stroke);
        }

        internal void Clear()
        {
            list.Clear();
        }

        public Rectangle GetBoundingBox()
        {
            Rectangle box = Rectangle.Empty;
            foreach (Stroke stroke in list)
            {
                Rectangle r = stroke.GetBoundingBox();
                box = box.IsEmpty ? r : Rectangle.Union(box, r);
            }
            return box;
        }

        /// <summary>
        /// The text the strokes are read as.
        /// </summary>
        public override string ToString()
        {
            RecognizerContext context = new Recognizers().GetDefaultRecognizer().CreateRecognizerContext();
            context.Strokes = this;
            context.EndInkInput();
            RecognitionStatus status;
            return context.Recognize(out status).TopString;
        }

        public IEnumerator<Stroke> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
