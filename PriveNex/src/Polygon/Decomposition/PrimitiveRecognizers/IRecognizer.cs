using System.Collections.Generic;

namespace Polygon.Decomposition.PrimitiveRecognizers
{
    /// <summary>
    /// Recognizes one kind of primitive shape and suggests the cuts that lead to it.
    /// </summary>
    public interface IRecognizer
    {
        /// <summary>
        /// Gets the number of edges in the shape that this recognizer can identify.
        /// </summary>
        int NumEdges { get; }

        /// <summary>
        /// Suggests the lines that can be used to split the polygon based on its edges.
        /// </summary>
        /// <param name="edges">The edges of the polygon.</param>
        /// <param name="splitLines">The container for the suggested split lines.</param>
        void Suggest(List<Line> edges, SplitLineCollection splitLines);

        /// <summary>
        /// Determines whether the specified polygon is of the recognized kind.
        /// </summary>
        /// <param name="edges">The edges of the tested polygon.</param>
        bool IsOneOfAKind(List<Line> edges);
    }
}
