using System.Collections.Generic;

namespace Polygon.Decomposition.PrimitiveRecognizers
{
    /// <summary>
    /// Recognizes rectangles and proposes cuts perpendicular to each edge, from both ends of each
    /// vertex.
    /// </summary>
    public class RectangleRecognizer : IRecognizer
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
        /// Suggests the lines that can be used to split the polygon based on its edges.
        /// </summary>
        /// <param name="edges">The edges of the polygon.</param>
        /// <param name="splitLines">The container for the suggested split lines.</param>
        public void Suggest(List<Line> edges, SplitLineCollection splitLines)
        {
            // Starting from the last edge makes the first iteration look at the corner between the
            // last edge and edge 0.
            var prevEdge = edges[edges.Count - 1];
            for (int i = 0; i < edges.Count; i++)
            {          
                Line edge = edges[i];

                // turn 'prevEdge'
                prevEdge = new Line(prevEdge.End, prevEdge.Start);

                // construct the test lines
                Line suggestedLine = (edge.Clone() as Line).RotateCW();
                Line suggestedLine2 = (prevEdge.Clone() as Line).RotateCCW();

                // check if 'suggestedLine' is inside of the outer polygonal angle
                if (Utils.TestLineIsInternal(prevEdge, suggestedLine, edge))
                {
                    // split the candidate if it is possible
                    SplitLine splitLine = Utils.IntersectRay(edges, i, suggestedLine, 4);
                    if (splitLine != null)
                    {
                        splitLine.Preference = SplitLinePreference.GeometricalRegularityNormal;
                        splitLines.Add(splitLine);
                    }
                }
                if (Utils.TestLineIsInternal(prevEdge, suggestedLine2, edge))
                {
                    // split the candidate if it is possible
                    SplitLine splitLine2 = Utils.IntersectRay(edges, i, suggestedLine2, 4);
                    if (splitLine2 != null)
                    {
                        splitLine2.Preference = SplitLinePreference.GeometricalRegularityNormal;
                        splitLines.Add(splitLine2);
                    }
                }

                // The unreversed edge becomes the previous edge for the next vertex.
                prevEdge = edge;
            }
        }

        /// <summary>
        /// Determines whether the specified polygon is a rectangle.
        /// </summary>
        /// <param name="edges">The edges of the tested polygon.</param>
        /// <returns><c>true</c> if the specified polygon is a rectangle; otherwise, <c>false</c>.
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

            // Exact float equality of lengths is required, so a drawn rectangle with rounding
            // noise in its lengths will not match. Equal opposite sides give a parallelogram, and
            // one right angle then makes it a rectangle.
            if (edges[0].Length != edges[2].Length || edges[1].Length != edges[3].Length || 
                !edges[0].IsPerpendicular(edges[1]))
            {
                return false;
            }
            
            return true;
        }

        #endregion
    }
}
