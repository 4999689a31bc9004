using System.Collections.Generic;

namespace Polygon.Decomposition.PrimitiveRecognizers
{
    /// <summary>
    /// Recognition only. It offers no cuts and serves to classify quads.
    /// </summary>
    public class TrapeziumRecognizer : IRecognizer
    {
        #region IRecognizer Members

        /// <summary>
        /// Gets the number of edges in the shape that this recognizer can identify. Always returns 4.
        /// </summary>
        /// <value>The number of edges this recognizer can identify (4).</value>
        public int NumEdges
        {
            get { return 4; }
        }

        /// <summary>
        /// This recognizer doesn't use this method.
        /// </summary>
        /// <param name="edges">The edges of the polygon.</param>
        /// <param name="splitLines">The container for the suggested split lines.</param>
        public void Suggest(List<Line> edges, SplitLineCollection splitLines)
        {
        }

        /// <summary>
        /// Determines whether the specified polygon is a trapezium.
        /// </summary>
        /// <param name="edges">The edges of the tested polygon.</param>
        /// <returns><c>true</c> if the specified polygon is a trapezium; otherwise, <c>false</c>.
        /// </returns>
        public bool IsOneOfAKind(List<Line> edges)
        {
            if (edges.Count != 4)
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

            // Parallelograms and rectangles also pass, so callers exclude rectangles on their own.
            return edges[0].IsParallel(edges[2]) || edges[1].IsParallel(edges[3]);
        }

        #endregion
    }
}
