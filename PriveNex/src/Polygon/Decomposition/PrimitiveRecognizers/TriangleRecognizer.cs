using System.Collections.Generic;

namespace Polygon.Decomposition.PrimitiveRecognizers
{
    /// <summary>
    /// Recognizes triangles and proposes the diagonals that run inside the polygon, so every
    /// polygon can be cut down to triangles at least.
    /// </summary>
    public class TriangleRecognizer : IRecognizer
    {
        #region IRecognizer Members

        /// <summary>
        /// Gets the number of edges in the shape that this recognizer can identify. Always returns 3.
        /// </summary>
        /// <value>The number of edges this recognizer can identify (3).</value>
        public int NumEdges
        {
            get { return 3; }
        }

        /// <summary>
        /// Suggests the diagonals between two vertices that lie inside the polygon.
        /// </summary>
        /// <param name="edges">The edges of the polygon.</param>
        /// <param name="splitLines">The container for the suggested split lines.</param>
        public void Suggest(List<Line> edges, SplitLineCollection splitLines)
        {
            for (int i = 0; i < edges.Count; i++)
            {
                Line edge = edges[i];
                Line prevEdge = edges[i == 0 ? edges.Count - 1 : i - 1];
                prevEdge = new Line(prevEdge.End, prevEdge.Start);

                // vertices next to vertex i are joined by edges, not diagonals
                for (int j = i + 2; j < (i == 0 ? edges.Count - 1 : edges.Count); j++)
                {
                    Line diagonal = new Line(edge.Start, edges[j].Start);
                    if (Utils.TestLineIsInternal(prevEdge, diagonal, edge) && Utils.TestIntersection(edges, diagonal))
                    {
                        SplitLine splitLine = new SplitLine(diagonal, i, j, true);
                        splitLine.Preference = SplitLinePreference.GeometricalRegularityLow;
                        splitLines.Add(splitLine);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified polygon is a triangle.
        /// </summary>
        /// <param name="edges">The edges of the tested polygon.</param>
        /// <returns><c>true</c> if the specified polygon is a triangle; otherwise, <c>false</c>.
        /// </returns>
        public bool IsOneOfAKind(List<Line> edges)
        {
            if (edges.Count != 3)
            {
                return false;
            }

            foreach (Line edge in edges)
            {
                if (edge == null || edge.IsNull)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
