using System;
using System.Collections.Generic;
using System.Drawing;

using Polygon.Decomposition.PrimitiveRecognizers;
using Polygon.Decomposition.Limits;
using BreakdownInterface;

namespace Polygon.Decomposition
{
    /// <summary>
    /// Runs a cost-ordered best-first search over decomposition states and returns the first state
    /// made only of primitives.
    /// </summary>
    public class Decomposer : PolygonInterface
    {
        /// <summary>
        /// Gets or sets the primitive recognizers.
        /// </summary>
        /// <value>The recognizers.</value>
        public List<IRecognizer> PrimitiveRecognizers
        {
            get { return primitiveRecognizers; }
            set
            {
                // An empty list is allowed but null is not, since Normalize and the search hand
                // this list to every recognizer call.
                if (value == null)
                {
                    throw new ArgumentNullException("PrimitiveRecognizers",
                        "Value of a property must not be null.");
                }
                primitiveRecognizers = value;
            }
        }

        /// <summary>
        /// Gets or sets the decomposition limit, or null, if no limit should be used.
        /// </summary>
        /// <value>The decomposition limit.</value>
        public ILimit DecompositionLimit
        {
            get { return decompositionLimit; }
            set { decompositionLimit = value; }
        }

        /// <summary>
        /// Gets the number of evaluated decomposition states, i.e. the number of loop steps of the decomposition algorithm.
        /// </summary>
        /// <value>The number of evaluated decomposition states.</value>
        public int EvaluatedDecompositionStates
        {
            get { return evaluatedDecompositionStates; }
        }

        private List<IRecognizer> primitiveRecognizers = new List<IRecognizer>();

        private ILimit decompositionLimit = null;

        private int evaluatedDecompositionStates = 0;

        /// <summary>
        /// A list of open decomposition states for evaluation.
        /// For better performance, this is realized as a sorted heap.
        /// </summary>
        private List<DecompositionState> openStateList = null;

        /// <summary>
        /// Stores the initially suggested split lines with their indices.
        /// </summary>
        private Dictionary<SplitLine, int> knownSplitLines = null;

        /// <summary>
        /// Creates a new Decomposer without any primitive recognizers.
        /// </summary>
        public Decomposer()
        {
        }

        /// <summary>
        /// Normalizes a given concave monotone polygon.
        /// </summary>
        /// <param name="area">The polygons points in clockwise order.</param>
        /// <returns>A list of new points lists, or null if no optimal solution was found.</returns>
        public virtual List<List<PointF>> Normalize(List<PointF> area)
        {
            if (!VerifyArea(area))
            {
                return null;
            }

            // Reset per call, so a limit that reads this count measures only the current run.
            evaluatedDecompositionStates = 0;

            Polygon polygon = Polygon.FromPoints(area);
            polygon.Recognize(primitiveRecognizers);

            openStateList = new List<DecompositionState>();
            knownSplitLines = new Dictionary<SplitLine, int>();

            DecompositionState initialState = DecompositionState.FromPolygon(polygon);
            //workaround to start heap indices at 1
            openStateList.Add(null);
            openStateList.Add(initialState);

            // Started only after setup, so the limit covers the search loop alone.
            if (decompositionLimit != null) decompositionLimit.Start();

            List<Polygon> decomposition = null;
            bool stopped = false;
            // Count > 1 means at least one real state remains beyond the placeholder; an empty
            // heap ends the loop with a null result.
            while (!stopped && decomposition == null && openStateList.Count > 1)
            {
                LimitType limitType = LimitType.None;
                if (decompositionLimit != null)
                {
                    limitType = decompositionLimit.Check(this);
                }
                switch (limitType)
                {
                    case LimitType.StopProcessing:
                        // Once the limit signals a stop, the fallback returns a result or null,
                        // and either way the loop ends.
                        decomposition = DecomposeFast();
                        stopped = true;
                        break;
                    default:
                        decomposition = EvaluateNextDecompositionState();
                        break;
                }
            }

            // Cleared so search state is not held between calls and each Normalize starts fresh.
            knownSplitLines = null;
            openStateList = null;

            return ConvertPolygonsToPointLists(decomposition);
        }

        private List<Polygon> EvaluateNextDecompositionState()
        {
            evaluatedDecompositionStates++;

            //take minimum from heap
            DecompositionState currentState = openStateList[1];
            // The last element moves to the root and the original last slot is removed after the
            // sift-down, so n - 1 is the real last index while sifting.
            openStateList[1] = openStateList[openStateList.Count - 1];
            //rebuild the heap
            int k = 1;
            int n = openStateList.Count - 1;
            // Sift-down: with 5 slots (n = 4, real indices 1 to 3), the root at k = 1 is compared
            // with children 2 and 3.
            while (k << 1 <= n - 1)
            {
                int j = k << 1;
                if (j < n - 1 && openStateList[j].Cost > openStateList[j + 1].Cost) j++;
                if (openStateList[k].Cost <= openStateList[j].Cost) break;
                DecompositionState temp = openStateList[k];
                openStateList[k] = openStateList[j];
                openStateList[j] = temp;
                k = j;
            }
            //remove it from the list
            openStateList.RemoveAt(openStateList.Count - 1);

            // The cheapest state is taken first, so the first state made only of primitives is
            // returned as the result.
            if (currentState.ContainsPrimitivesOnly) return currentState.Primitives;

            SplitLineCollection suggestions = currentState.GetSplitLineSuggestions(primitiveRecognizers);
            foreach (SplitLine suggestion in suggestions)
            {
                // Unseen lines get the next index, so indices follow first appearance: 1, 2, 3,
                // and so on.
                int index = knownSplitLines.ContainsKey(suggestion) ?
                    knownSplitLines[suggestion] : knownSplitLines.Count + 1;
                // Only lines with an index at least the last one used are applied, so the same set
                // of splits reached in a different order is generated once.
                if (index < currentState.LastSplitLineUsed)
                {
                    // this state has been evaluated before
                    // skip it to prevent duplicate results
                    continue;
                }
                DecompositionState newState = currentState.Split(suggestion, index, primitiveRecognizers);
                if (newState == null)
                {
                    continue;
                }
                // An index is registered only after a split succeeds, so a line that fails to
                // split gets no index and is retried later under the next free index.
                if (index > knownSplitLines.Count)
                {
                    knownSplitLines.Add(suggestion, knownSplitLines.Count + 1);
                }

                //put new state in heap
                openStateList.Add(newState);

                k = openStateList.Count - 1;
                // Sift-up: the new state moves toward the root while its parent costs more; equal
                // costs keep it below the parent.
                while (k > 1 && openStateList[k >> 1].Cost > newState.Cost)
                {
                    openStateList[k] = openStateList[k >> 1];
                    openStateList[k >> 1] = newState;
                    k >>= 1;
                }
            }

            return null;
        }

        private List<Polygon> DecomposeFast()
        {
            // A finished state already in the heap is preferred over building a new one greedily.
            foreach (DecompositionState state in openStateList)
            {
                if (state == null) continue;
                if (state.ContainsPrimitivesOnly)
                {
                    return state.Primitives;
                }
            }

            // Greedy descent starts from the cheapest open state, taking the first split that
            // succeeds in preference-then-length order.
            DecompositionState fastState = openStateList[1];

            while (!fastState.ContainsPrimitivesOnly)
            {
                List<SplitLine> suggestions = new List<SplitLine>(fastState.GetSplitLineSuggestions(primitiveRecognizers));
                suggestions.Sort(SplitLineComparer);

                DecompositionState nextState = null;
                foreach (SplitLine suggestion in suggestions)
                {
                    // Index 0 is passed because the fast path does no duplicate pruning.
                    DecompositionState newState = fastState.Split(suggestion, 0, primitiveRecognizers);
                    if (newState != null)
                    {
                        nextState = newState;
                        break;
                    }
                }
                fastState = nextState;

                if (fastState == null)
                {
                    return null;
                }
            }

            return fastState.Primitives;
        }

        /// <summary>
        /// Verifies the list of points. The polygon should be normalized as soon as
        /// three consecutive points are found that do not lie on one line.
        /// </summary>
        /// <param name="points">The points to verify.</param>
        /// <returns>True, if the polygon should be normalized, false, if all points
        /// lie on one line or if the polygon list contains less then 3 points.</returns>
        private static bool VerifyArea(List<PointF> points)
        {
            // at least 3 points are needed, otherwise the Polygon cannot be created
            if (points == null || points.Count < 3) return false;

            // Starting with the last two points makes the check wrap round, so the triples (n-2,
            // n-1, 0) and (n-1, 0, 1) are tested as well.
            PointF a = points[points.Count - 2];
            PointF b = points[points.Count - 1];
            PointF c;

            for (int i = 0; i < points.Count; i++)
            {
                c = points[i];

                float val = Utils.CrossProduct(a, b, c);

                // points that do not lie on one line: true is returned
                if (val < 0 || val > 0) return true;
                a = b;
                b = c;
            }

            // all points lie on one line, no further operations should be done
            return false;
        }

        private static int SplitLineComparer(SplitLine line1, SplitLine line2)
        {
            if (line1.Preference == line2.Preference)
            {
                if (line1.Length == line2.Length)
                {
                    return 0;
                }
                return line1.Length < line2.Length ? -1 : 1;
            }
            // Higher preference sorts first; with equal preference the shorter line sorts first.
            return (int)line2.Preference - (int)line1.Preference;
        }

        internal static List<List<PointF>> ConvertPolygonsToPointLists(List<Polygon> polygons)
        {
            if (polygons == null) return null;
            List<List<PointF>> res = new List<List<PointF>>(polygons.Count);
            foreach (Polygon polygon in polygons)
                res.Add(polygon.ToPoints());
            return res;
        }
    }
}
