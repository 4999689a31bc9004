using System;
using System.Collections.Generic;
using System.Drawing;

using Polygon.Decomposition.PrimitiveRecognizers;

namespace Polygon.Decomposition
{
    /// <summary>
    /// A polygon held as its vertices in clockwise order (X to the right, Y up; on a screen, where Y
    /// points down, the order looks counter-clockwise), with no repeated vertex and no vertex in the
    /// middle of a straight side.
    /// </summary>
    public class Polygon
    {
        /// <summary>
        /// Relative tolerance under which three vertices count as lying on one line.
        /// </summary>
        private const double Tolerance = 0.0001;

        private List<PointF> points;
        private List<Line> edges;
        private bool isPrimitive;

        private Polygon(List<PointF> points)
        {
            this.points = points;
            edges = new List<Line>(points.Count);
            for (int i = 0; i < points.Count; i++)
            {
                edges.Add(new Line(points[i], points[(i + 1) % points.Count]));
            }
        }

        /// <summary>
        /// Gets the edges; edge k runs from vertex k to vertex k + 1.
        /// </summary>
        public List<Line> Edges
        {
            get { return edges; }
        }

        /// <summary>
        /// Gets whether the last <see cref="Recognize"/> found this polygon to be a primitive shape.
        /// </summary>
        public bool IsPrimitive
        {
            get { return isPrimitive; }
        }

        /// <summary>
        /// Gets the signed area: negative in the clockwise order the polygon keeps.
        /// </summary>
        internal double SignedArea
        {
            get { return SignedAreaOf(points); }
        }

        /// <summary>
        /// Creates a polygon from an outline's points, given in either direction.
        /// </summary>
        public static Polygon FromPoints(List<PointF> points)
        {
            List<PointF> cleaned = Clean(points);
            if (SignedAreaOf(cleaned) > 0)
            {
                cleaned.Reverse();
            }
            return new Polygon(cleaned);
        }

        /// <summary>
        /// Gets a copy of the vertices.
        /// </summary>
        public List<PointF> ToPoints()
        {
            return new List<PointF>(points);
        }

        /// <summary>
        /// Marks the polygon as primitive if one of the recognizers knows its shape.
        /// </summary>
        public void Recognize(List<IRecognizer> recognizers)
        {
            isPrimitive = false;
            foreach (IRecognizer recognizer in recognizers)
            {
                if (recognizer.IsOneOfAKind(edges))
                {
                    isPrimitive = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Collects the cuts the recognizers suggest, asking only those whose shapes have at most
        /// <paramref name="maxEdges"/> edges (a cut never leaves a piece with more edges than the whole).
        /// </summary>
        public void GetSplitLineSuggestions(List<IRecognizer> recognizers, SplitLineCollection splitLines, int maxEdges)
        {
            foreach (IRecognizer recognizer in recognizers)
            {
                if (recognizer.NumEdges <= maxEdges)
                {
                    recognizer.Suggest(edges, splitLines);
                }
            }
        }

        /// <summary>
        /// Cuts the polygon along <paramref name="line"/>, which must have been suggested for it, and
        /// recognizes both pieces. A piece may come out with fewer than three vertices if the cut runs
        /// along the outline.
        /// </summary>
        public void Split(SplitLine line, List<IRecognizer> recognizers, out Polygon split1, out Polygon split2)
        {
            int n = points.Count;
            int start = line.StartEdgeIndex;
            int end = line.EndEdgeIndex;

            // the first piece runs from the cut's start along the outline to its end,
            // the second from its end back round to its start
            List<PointF> points1 = new List<PointF>();
            for (int i = start; i != end; i = (i + 1) % n)
            {
                points1.Add(points[i]);
            }
            points1.Add(points[end]);
            if (!line.IsDiagonal)
            {
                points1.Add(line.End);
            }

            List<PointF> points2 = new List<PointF>();
            points2.Add(line.IsDiagonal ? points[end] : line.End);
            for (int i = (end + 1) % n; i != start; i = (i + 1) % n)
            {
                points2.Add(points[i]);
            }
            points2.Add(points[start]);

            split1 = new Polygon(Clean(points1));
            split2 = new Polygon(Clean(points2));
            split1.Recognize(recognizers);
            split2.Recognize(recognizers);
        }

        /// <summary>
        /// Drops repeated vertices and vertices that lie on the line through their neighbours.
        /// </summary>
        private static List<PointF> Clean(List<PointF> points)
        {
            List<PointF> result = new List<PointF>(points);
            bool removed = true;
            while (removed && result.Count >= 3)
            {
                removed = false;
                for (int i = 0; i < result.Count && result.Count >= 3; i++)
                {
                    PointF a = result[(i + result.Count - 1) % result.Count];
                    PointF b = result[i];
                    PointF c = result[(i + 1) % result.Count];
                    double ab = Distance(a, b);
                    double bc = Distance(b, c);
                    if (ab == 0 || bc == 0 || Math.Abs(Utils.CrossProduct(a, b, c)) <= Tolerance * ab * bc)
                    {
                        result.RemoveAt(i);
                        removed = true;
                        i--;
                    }
                }
            }
            return result;
        }

        private static double Distance(PointF a, PointF b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        internal static double SignedAreaOf(List<PointF> points)
        {
            double sum = 0;
            for (int i = 0; i < points.Count; i++)
            {
                PointF a = points[i];
                PointF b = points[(i + 1) % points.Count];
                sum += (double)a.X * b.Y - (double)b.X * a.Y;
            }
            return sum / 2;
        }
    }
}
