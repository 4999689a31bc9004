using System;
using System.Collections.Generic;

using Polygon.Decomposition.PrimitiveRecognizers;

namespace Polygon.Decomposition
{
    /// <summary>
    /// One step of the decomposition search: the pieces an outline has been cut into so far.
    /// </summary>
    public class DecompositionState
    {
        /// <summary>
        /// Added to the cost for each cut below the normal preference, so that of two breakdowns with
        /// as many pieces the one made with the preferred cuts is found first.
        /// </summary>
        private const float LowPreferencePenalty = 0.01f;

        private List<Polygon> pieces;
        private int lastSplitLineUsed;
        private int lowPreferenceCuts;

        private DecompositionState(List<Polygon> pieces, int lastSplitLineUsed, int lowPreferenceCuts)
        {
            this.pieces = pieces;
            this.lastSplitLineUsed = lastSplitLineUsed;
            this.lowPreferenceCuts = lowPreferenceCuts;
        }

        /// <summary>
        /// Creates the starting state, holding the whole (already recognized) polygon.
        /// </summary>
        public static DecompositionState FromPolygon(Polygon polygon)
        {
            List<Polygon> pieces = new List<Polygon>(1);
            pieces.Add(polygon);
            return new DecompositionState(pieces, 0, 0);
        }

        /// <summary>
        /// Gets the cost, the key of the search: the fewest pieces this state can end in, plus a small
        /// penalty for the less preferred cuts made so far. A piece that is not a primitive yet makes
        /// at least two, and an n-gon at least (n - 2) / 2, since its angles add up to (n - 2) * 180
        /// degrees and no primitive (of at most four corners) holds more than 360.
        /// </summary>
        public float Cost
        {
            get
            {
                int count = 0;
                foreach (Polygon piece in pieces)
                {
                    count += piece.IsPrimitive ? 1 : Math.Max(2, (piece.Edges.Count - 1) / 2);
                }
                return count + LowPreferencePenalty * lowPreferenceCuts;
            }
        }

        /// <summary>
        /// Gets whether every piece is a primitive.
        /// </summary>
        public bool ContainsPrimitivesOnly
        {
            get
            {
                foreach (Polygon piece in pieces)
                {
                    if (!piece.IsPrimitive) return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the pieces.
        /// </summary>
        public List<Polygon> Primitives
        {
            get { return new List<Polygon>(pieces); }
        }

        /// <summary>
        /// Gets the index of the split line that made this state (0 for the starting state).
        /// </summary>
        public int LastSplitLineUsed
        {
            get { return lastSplitLineUsed; }
        }

        /// <summary>
        /// Collects the cuts suggested for the pieces that are not primitives yet.
        /// </summary>
        public SplitLineCollection GetSplitLineSuggestions(List<IRecognizer> recognizers)
        {
            SplitLineCollection splitLines = new SplitLineCollection();
            foreach (Polygon piece in pieces)
            {
                if (!piece.IsPrimitive)
                {
                    piece.GetSplitLineSuggestions(recognizers, splitLines, piece.Edges.Count);
                }
            }
            return splitLines;
        }

        /// <summary>
        /// Makes the state that follows from cutting the piece the split line was suggested for.
        /// </summary>
        /// <param name="line">The cut.</param>
        /// <param name="index">The cut's index, kept as <see cref="LastSplitLineUsed"/>.</param>
        /// <param name="recognizers">The recognizers for the two new pieces.</param>
        /// <returns>The new state, or null if no piece takes the cut or it leaves an empty piece.</returns>
        public DecompositionState Split(SplitLine line, int index, List<IRecognizer> recognizers)
        {
            for (int i = 0; i < pieces.Count; i++)
            {
                Polygon piece = pieces[i];
                if (piece.IsPrimitive || !Fits(piece, line))
                {
                    continue;
                }

                Polygon split1, split2;
                piece.Split(line, recognizers, out split1, out split2);
                // both pieces must keep the outline's turning direction and enclose an area
                if (split1.Edges.Count < 3 || split2.Edges.Count < 3 || split1.SignedArea >= 0 || split2.SignedArea >= 0)
                {
                    return null;
                }

                List<Polygon> newPieces = new List<Polygon>(pieces);
                newPieces[i] = split1;
                newPieces.Insert(i + 1, split2);
                int lowCuts = lowPreferenceCuts + (line.Preference < SplitLinePreference.GeometricalRegularityNormal ? 1 : 0);
                return new DecompositionState(newPieces, index, lowCuts);
            }
            return null;
        }

        /// <summary>
        /// Tells whether the cut starts at the piece's vertex and ends on the edge it names.
        /// </summary>
        private static bool Fits(Polygon piece, SplitLine line)
        {
            List<Line> edges = piece.Edges;
            if (line.StartEdgeIndex >= edges.Count || line.EndEdgeIndex >= edges.Count || edges[line.StartEdgeIndex].Start != line.Start)
            {
                return false;
            }
            Line endEdge = edges[line.EndEdgeIndex];
            return line.IsDiagonal ? endEdge.Start == line.End : endEdge.HasPoint(line.End);
        }
    }
}
