using System.Collections.Generic;
using Polygon.Decomposition.PrimitiveRecognizers;
using System.Drawing;

namespace Polygon.Decomposition
{
    /// <summary>
    /// Implements convex polygon partitioning. This class can handle trapeziums (quads) too.
    /// </summary>
    public class TrapeziumAwareDecomposer : Decomposer
    {
        /// <summary>
        /// Creates a new instance of the TrapeziumAwareDecomposer class.
        /// </summary>
        public TrapeziumAwareDecomposer() 
        {
        }

        /// <summary>
        /// Divides the specified complex polygon into convex ones and returns them represented by lists of points.
        /// </summary>
        /// <param name="area">The list of points that represent the specified complex polygon.</param>
        /// <returns>The resulting set of polygons.</returns>
        public override List<List<PointF>> Normalize(List<PointF> area)
        {
            //// let the original normalization method to do its job
            List<List<PointF>> convexPolygons = base.Normalize(area);

            //// if there is no valid convex polygons found exit the method
            if (convexPolygons == null)
            {
                // Null from the base decomposition is passed on unchanged, so callers must handle
                // null as well as an empty list.
                return null;
            }

            //// try to find and subdivide quadrilaterals
            List<Polygon> subdividedConvexPolygons = new List<Polygon>(convexPolygons.Count);

            //// convert to polygon lists
            foreach (List<PointF> polygonPoints in convexPolygons)
            {
                // Points are wrapped into Polygon objects so the recognizers can inspect their
                // edges.
                subdividedConvexPolygons.Add(Polygon.FromPoints(polygonPoints));
            }
 
            //// creates the triangle and quadrilateral recognizers
            TriangleRecognizer triangleRecognizer = new TriangleRecognizer();
            // The recognizers are created once and shared by every quadrilateral.
            RectangleRecognizer rectangleRecognizer = new RectangleRecognizer();
            // A trapezium here means a quadrilateral with at least one pair of parallel opposite
            // edges.
            TrapeziumRecognizer trapeziumRecognizer = new TrapeziumRecognizer();

            //// iterate through the defined polygons replacing skew quadrilaterals
            //// with their subdivisions
            for (int i = subdividedConvexPolygons.Count - 1; i >= 0; i--)
            {
                //// get the current polygon
                Polygon polygon = subdividedConvexPolygons[i];

                //// don't consider polygon if it is not a trapezium
                //// or if it is a nice, not skew, rectangle
                if (trapeziumRecognizer.IsOneOfAKind(polygon.Edges) == false || rectangleRecognizer.IsOneOfAKind(polygon.Edges))
                {
                    // Only non-rectangular trapezia are split. Rectangles and other shapes pass
                    // through unchanged.
                    continue;
                }
                //// remove the original quad
                subdividedConvexPolygons.RemoveAt(i);

                //// find the trapeziums subdividing polygons
                subdividedConvexPolygons.AddRange(SubdivideTrapezium(polygon, triangleRecognizer, rectangleRecognizer, trapeziumRecognizer));
            }

            // The loop runs from the end so that RemoveAt does not shift the polygons still to be
            // visited. Pieces added by AddRange lie beyond the current index and are never
            // examined again.
            return Decomposer.ConvertPolygonsToPointLists(subdividedConvexPolygons);
        }

        /// <summary>
        /// Subdivides the specified trapezium into triangles and a rectangle if it is possible.
        /// </summary>
        /// <param name="trapezium">The trapezium.</param>
        /// <returns>The list of resulting polygons.</returns>
        private static List<Polygon> SubdivideTrapezium(
             Polygon trapezium,
             TriangleRecognizer triangleRecognizer,
             RectangleRecognizer rectangleRecognizer,
             TrapeziumRecognizer trapeziumRecognizer)
        {
            //// find the suitable split lines
            List<IRecognizer> rectangleRecognizers = new List<IRecognizer>(1);
            // Only the rectangle recognizer proposes cuts, so every candidate is a perpendicular
            // dropped from an edge, looking up to 4 edges around.
            SplitLineCollection splitLines = new SplitLineCollection();
            rectangleRecognizers.Add(rectangleRecognizer);
            // The limit of 4 lets a ray reach any edge of a quadrilateral.
            trapezium.GetSplitLineSuggestions(rectangleRecognizers, splitLines, 4);

            List<IRecognizer> recognizers = new List<IRecognizer>(2);
            List<Polygon> subdivided = new List<Polygon>(3);
            // Only the triangle recognizer is passed to Split.
            recognizers.Add(triangleRecognizer);

            //// check the suggested split lines and get the pair of triangles if possible
            foreach (SplitLine line in splitLines)
            {
                // A cut perpendicular to both parallel edges is what separates a right triangle
                // from the remaining shape.
                int perpCounter = 0;
                foreach (Line item in trapezium.Edges)
                {
                    if (line.IsPerpendicular(item))
                    {
                        perpCounter++;
                    }
                }
                if (perpCounter != 2)
                {
                    continue;
                }
                Polygon split1, split2;
                // Lines come in preference order, so the first one that cuts off a triangle wins.
                trapezium.Split(line, recognizers, out split1, out split2);
                // The triangle may land on either side, so both orders are checked. The
                // non-triangle side becomes the new working trapezium.
                if (triangleRecognizer.IsOneOfAKind(split1.Edges) && trapeziumRecognizer.IsOneOfAKind(split2.Edges))
                {
                    subdivided.Add(split1);
                    trapezium = split2;
                }
                else if (triangleRecognizer.IsOneOfAKind(split2.Edges) && trapeziumRecognizer.IsOneOfAKind(split1.Edges))
                {
                    subdivided.Add(split2);
                    trapezium = split1;
                }
                else
                {
                    continue;
                }
                //// if we got sub polygons for a trapezium then we are done and can exit the method
                if (rectangleRecognizer.IsOneOfAKind(trapezium.Edges))
                {
                    // If one cut leaves a rectangle, the result is a triangle and a rectangle.
                    subdivided.Add(trapezium);
                    return subdivided;
                }
                // Only one triangle is cut off in this pass. The second is sought on the reduced
                // shape below.
                break;
            }

            //// if no triangle could be cut off split the trapezium along its diagonal
            if (subdivided.Count == 0)
            {
                // When no perpendicular cut works, the quad falls back to a two-triangle split
                // along its diagonal.
                return SubdivideTrapezium(trapezium);
            }

            //// find the split lines for the remaining small trapezium
            splitLines.Clear();
            // Suggestions are recomputed because the stored lines refer to the edges of the old
            // shape.
            trapezium.GetSplitLineSuggestions(rectangleRecognizers, splitLines, 4);

            //// suggests the special split lines for it
            foreach (SplitLine line in splitLines)
            {
                int perpCounter = 0;
                foreach (Line item in trapezium.Edges)
                {
                    if (line.IsPerpendicular(item))
                    {
                        perpCounter++;
                    }
                }
                if (perpCounter != 2)
                {
                    continue;
                }

                //// check for the triangle and quadrilateral
                Polygon split1, split2;
                trapezium.Split(line, recognizers, out split1, out split2);

                if ((triangleRecognizer.IsOneOfAKind(split1.Edges) && rectangleRecognizer.IsOneOfAKind(split2.Edges)) ||
                    (triangleRecognizer.IsOneOfAKind(split2.Edges) && rectangleRecognizer.IsOneOfAKind(split1.Edges)))
                {
                    // Both pieces are added, giving three in total: triangle, triangle, rectangle.
                    subdivided.Add(split1);
                    subdivided.Add(split2);
                    break;
                }
            }

            //// if we couldn't find any suitable split line keep the remaining trapezium as it is
            if (subdivided.Count == 1)
            {
                // With exactly one piece, no second cut worked, and the remaining quad is kept
                // whole.
                subdivided.Add(trapezium);
            }
            return subdivided;
        }

        /// <summary>
        /// Subdivides the specified trapezium into 2 triangles along its shorter diagonal.
        /// </summary>
        /// <param name="trapezium">The trapezium.</param>
        /// <returns>The list of resulting polygons.</returns>
        private static List<Polygon> SubdivideTrapezium(Polygon trapezium)
        {
            // Edges[k].Start is vertex k, so this diagonal joins vertices 0 and 2, and line2 joins
            // 1 and 3.
            Line line1 = new Line(trapezium.Edges[0].Start, trapezium.Edges[2].Start);
            Line line2 = new Line(trapezium.Edges[1].Start, trapezium.Edges[3].Start);
            int startFrom = 0;
            if (line2.Length < line1.Length)
            {
                line1 = line2;
                startFrom = 1;
            }
            // The diagonal is recorded as running between edges startFrom and startFrom + 2. On a
            // tie in length, the 0–2 diagonal is used.
            SplitLine line = new SplitLine(line1, startFrom, startFrom + 2, true);
            //// split the trapezium along the diagonal
            Polygon split1, split2;
            // An empty recognizer list is passed, so Split gets no shape to aim for along the
            // diagonal.
            trapezium.Split(line,  new List<IRecognizer>(), out split1, out split2);
            //// convert it to the polygon list
            List<Polygon> subdivided = new List<Polygon>(2);
            subdivided.Add(split1);
            subdivided.Add(split2);
            return subdivided;
        }
    }
}
