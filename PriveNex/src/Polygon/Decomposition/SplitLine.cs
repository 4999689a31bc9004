using System;
using System.Drawing;

namespace Polygon.Decomposition
{
    /// <summary>
    /// A cut across a polygon from the start of edge <see cref="StartEdgeIndex"/> to a point of edge
    /// <see cref="EndEdgeIndex"/>, or to its start for a diagonal.
    /// </summary>
    public class SplitLine : Line, IComparable<SplitLine>
    {
        private SplitLinePreference preference;
        private int startEdgeIndex;
        private int endEdgeIndex;
        private bool diagonal;

        /// <summary>
        /// Creates a split line along <paramref name="line"/>.
        /// </summary>
        /// <param name="line">The cut; it starts at the start of edge <paramref name="startEdgeIndex"/>.</param>
        /// <param name="startEdgeIndex">The index of the edge whose start the cut leaves from.</param>
        /// <param name="endEdgeIndex">The index of the edge the cut ends on.</param>
        /// <param name="diagonal">True if the cut ends at the start of edge <paramref name="endEdgeIndex"/>,
        /// false if it ends inside that edge.</param>
        public SplitLine(Line line, int startEdgeIndex, int endEdgeIndex, bool diagonal)
            : base(line.Start, line.End)
        {
            this.startEdgeIndex = startEdgeIndex;
            this.endEdgeIndex = endEdgeIndex;
            this.diagonal = diagonal;
        }

        /// <summary>
        /// Gets or sets how much the cut is wanted.
        /// </summary>
        public SplitLinePreference Preference
        {
            get { return preference; }
            set { preference = value; }
        }

        /// <summary>
        /// Gets the index of the edge whose start the cut leaves from.
        /// </summary>
        public int StartEdgeIndex
        {
            get { return startEdgeIndex; }
        }

        /// <summary>
        /// Gets the index of the edge the cut ends on.
        /// </summary>
        public int EndEdgeIndex
        {
            get { return endEdgeIndex; }
        }

        /// <summary>
        /// Gets whether the cut ends at a vertex (the start of edge <see cref="EndEdgeIndex"/>).
        /// </summary>
        public bool IsDiagonal
        {
            get { return diagonal; }
        }

        /// <summary>
        /// Orders split lines by preference, the higher preference first.
        /// </summary>
        public int CompareTo(SplitLine other)
        {
            return other == null ? 1 : (int)other.Preference - (int)Preference;
        }

        /// <summary>
        /// Two split lines are equal when they join the same two points, in either direction.
        /// The preference and the edge indices play no part, since the same cut is suggested again
        /// by other states and its preference is changed while it is stored.
        /// </summary>
        public override bool Equals(object obj)
        {
            SplitLine other = obj as SplitLine;
            if (other == null)
            {
                return false;
            }
            return (Same(Start, other.Start) && Same(End, other.End)) || (Same(Start, other.End) && Same(End, other.Start));
        }

        /// <summary>
        /// Gets a hash code from the two end points, independent of their order.
        /// </summary>
        public override int GetHashCode()
        {
            return Hash(Start) ^ Hash(End);
        }

        // The points are compared on a grid of a thousandth, so that the same cut computed again
        // with rounding noise is still found.
        private static bool Same(PointF a, PointF b)
        {
            return Round(a.X) == Round(b.X) && Round(a.Y) == Round(b.Y);
        }

        private static int Hash(PointF point)
        {
            return Round(point.X).GetHashCode() * 31 + Round(point.Y).GetHashCode();
        }

        private static long Round(float value)
        {
            return (long)Math.Round(value * 1000.0);
        }
    }
}
