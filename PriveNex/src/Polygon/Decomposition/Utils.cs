using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;

namespace Polygon.Decomposition
{
    /// <summary>
    /// Implements some fundamental algorithms for the identification of convex polygons and finding the split lines
    /// for convex polygon partitioning.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Identifies the cross product of the specified <see cref="Line"/> objects.
        /// </summary>
        /// <param name="line1">The first line.</param>
        /// <param name="line2">The second line.</param>
        /// <returns>The value of the cross product of the specified lines.</returns>
        public static float CrossProduct(Line line1, Line line2)
        {
            // This is the z-component of the 2D cross product. It is positive when line2 turns
            // counter-clockwise from line1, negative when it turns clockwise, and zero when the
            // lines are parallel. For example, (1,0)×(0,1) gives 1.
            return line1.DeltaX * line2.DeltaY - line1.DeltaY * line2.DeltaX;
        }

        /// <summary>
        /// Identifies the cross product of the specified <see cref="PointF"/> objects.
        /// </summary>
        /// <param name="point1">The first point.</param>
        /// <param name="point2">The second point.</param>
        /// <param name="point3">The third point.</param>
        /// <returns>The value of the cross product.</returns>
        public static float CrossProduct(PointF point1, PointF point2, PointF point3)
        {
            // This is the turn at point2 from segment point1→point2 to point2→point3. Its sign
            // gives the turning direction and it is zero for collinear points.
            return (point2.X - point1.X) * (point3.Y - point2.Y) - (point2.Y - point1.Y) * (point3.X - point2.X);
        }

        /// <summary>
        /// Determines whether the specified <paramref name="line"/> located within the area of the angle specified by 
        /// the <paramref name="prevEdge"/> and <paramref name="referenceEdge"/> vectors.
        /// </summary>
        /// <param name="prevEdge">The first vector of the external angle.</param>
        /// <param name="line">The positional line.</param>
        /// <param name="referenceEdge">The second vector of the external angle.</param>
        /// <returns><c>True</c> if <paramref name="line"/> is located within the angle determined by the <paramref name="prevEdge"/> and 
        /// <paramref name="referenceEdge"/> vectors; otherwise, <c>false</c>.</returns>
        public static bool TestLineIsInternal(Line prevEdge, Line line, Line referenceEdge)
        {

            // These checks are asserts only, so in release builds a null gives a
            // NullReferenceException when the lines are used.
            Debug.Assert(prevEdge != null, "First vector of the angle is null.");
            Debug.Assert(line != null, "Positional line of the angle is null.");
            Debug.Assert(referenceEdge != null, "Second vector of the angle is null.");

            //// test if the given [referenceEdge] is located inside or outside of the outer angle of the polygon
            if (CrossProduct(referenceEdge, line) < 0)
            {

                //// test if the specified line is located within the angle specified by 
                //// the [prevEdge] and [referenceEdge] vectors.
                return CrossProduct(referenceEdge, prevEdge) < 0 ? CrossProduct(prevEdge, line) > 0 : true;
            }
            //// If the reference vector is located outside of the outer angle of the polygon test
            //// that the given line is outside of the reference angle
            return CrossProduct(referenceEdge, prevEdge) > 0 ? CrossProduct(prevEdge, line) > 0 : false;
        }

        /// <summary>
        /// Determines whether the specified line can be intersected with the specified edges of the polygon
        /// or one of its extensions.
        /// </summary>
        /// <param name="edges">The polygon edges.</param>
        /// <param name="line">The specified line (ray).</param>
        /// <returns>Returns <c>true</c> if the specified line doesn't intersect any of the specified edges.
        /// <c>false</c> if intersection is found.</returns>
        /// <remarks>
        /// <para>In order to method could return <c>true</c> the specified line should intersect the specified edges
        /// only in the specified points.</para>
        /// <para>Since method is primarily designed for the search of the auxiliary split lines its result will be 
        /// <c>false</c> if the given line is coincided with one of the specified edges (which means that line is
        /// itself an edge) or if the intersection point of the specified line with one of the edges is just
        /// coincided with the one point of the specified line.</para>
        /// </remarks>
        public static bool TestIntersection(List<Line> edges, Line line)
        {
            // calculate all the possible intersections
            foreach (Line edge in edges)
            {
                // test if lines have the same direction
                float ip = edge.IntersectWithBounds(line);
                // Negative infinity, NaN or a parameter outside [0,1] mean the ray misses this
                // edge's span. Positive infinity is tested next, so it must stay out of this
                // filter.
                if (float.IsNegativeInfinity(ip) || float.IsNaN(ip) || (ip < 0 || (ip > 1 && !float.IsPositiveInfinity(ip))))
                {
                    continue;
                }

                // is it parallel with the ray (the lines can't be intersected fail the method test)
                if (float.IsPositiveInfinity(ip))
                {
                    // Positive infinity from IntersectWithBounds is read as an overlap, which
                    // means the candidate lies along an edge.
                    return false;
                }

                // find the second intersection point 
                // and check if there are other intersections
                float ip2 = line.Intersect(edge);
                if (ip2 < 0 || ip2 > 1)
                {
                    continue;
                }

                // avoid testing the common point of connected edges
                if (line.Start == edge.Start || line.Start == edge.End || line.End == edge.Start || line.End == edge.End)
                {
                    // Touching only at a shared endpoint is allowed, since a split line starts and
                    // ends on polygon vertices or edges.
                    continue;
                }

                // if the intersection is found then fail the test
                return false;
            }

            return true;
        }

        /// <summary>
        /// Casts the extended ray to the specified edges of the polygon and returns the first edge
        /// intersected with ray wrapped into <see cref="SplitLine"/> object that represents it.
        /// </summary>
        /// <param name="edges">The edges of a polygon.</param>
        /// <param name="startEdgeIdx">The index of the edge the ray is initially sent perpendicular from.</param>
        /// <param name="ray">The extended ray.</param>
        /// <param name="maxEdgesNum">Maximum number of edges we should consider setting the split line.</param>
        /// <returns>The information about the split line's ending if it exist; otherwise, <c>null</c>.</returns>
        public static SplitLine IntersectRay(
            List<Line> edges, int startEdgeIdx, Line ray, int maxEdgesNum) 
        {
            Line minIntersectionEdge = null;
            // The index stays -1 only when nothing is hit, and that case returns null.
            int minIntersectionIdx = -1;
            float minIntersectionPoint = float.MaxValue;
            float startingPoint = 0;

            // consider the edges within maxEdgesNum on both sides of the start edge
            int startIdx = startEdgeIdx - maxEdgesNum;
            // The window is [start - max, start + max). It covers 2·maxEdgesNum indices wrapped
            // once around the polygon, so maxEdgesNum must not exceed the edge count.
            int endIdx = startEdgeIdx + maxEdgesNum;

            for (int crntEdgeIdx = startIdx; crntEdgeIdx < endIdx; crntEdgeIdx++)
            {
                // skip the edge itself and the previous adjacent one to it
                if (crntEdgeIdx == startEdgeIdx || crntEdgeIdx == startEdgeIdx - 1)
                {
                    // The start edge and the edge before it share the ray's origin, so any hit on
                    // them would be degenerate.
                    continue;
                }

                // A wrap of one turn in either direction. For 4 edges, start 0 and max 4, index -3
                // maps to edge 1.
                int edgeIdx = crntEdgeIdx < 0 ?
                    crntEdgeIdx + edges.Count : crntEdgeIdx < edges.Count ? 
                        crntEdgeIdx : crntEdgeIdx - edges.Count;

                // extract the edge that we can check for the intersection
                Line edge = edges[edgeIdx];

                // find the intersection point
                float ip = edge.Intersect(ray);
                if (float.IsNaN(ip) || float.IsInfinity(ip) || ip < 0 || ip > 1)
                {
                    continue;
                }

                // find the intersection point of the ray with the edge
                // and check if we got closer to it
                float newMinIp = ray.Intersect(edge);
                // The nearest hit along the ray wins. Zero is excluded so the ray's own origin is
                // not counted.
                if (newMinIp > 0 && newMinIp < minIntersectionPoint)
                {
                    minIntersectionEdge = edge;
                    minIntersectionIdx = edgeIdx;
                    minIntersectionPoint = newMinIp;                        
                    startingPoint = ip;                        
                }                
            }

            // if no edges of a polygon intersect with the given line return 'null'
            if (minIntersectionEdge == null)
            {
                return null;
            }
            
            // Avoid touching endpoint of previous and points of this edges
            if (minIntersectionPoint < 0.0001f || startingPoint <= 0.0001f || Math.Abs(1 - startingPoint) <= 0.0001f)
            {
                return null;
            }
            
            // otherwise build the information about the split line ending
            PointF intersection = ray.PointFromT(minIntersectionPoint);
            
            // If the point on the ray drifts off the edge through rounding, the point is
            // recomputed from the edge parameter before giving up.
            if (!minIntersectionEdge.HasPoint(intersection))
            {
                intersection = minIntersectionEdge.PointFromT(startingPoint);
                if (!minIntersectionEdge.HasPoint(intersection))
                {
                    return null;
                }
            }

            // Trim extended end of the splitline
            ray.End = intersection;

            // test new candidate with max quantity of edges and two nearest edges            
            if ((maxEdgesNum - 1) << 1 < edges.Count)
            {
                int startIdx2 = startEdgeIdx + maxEdgesNum - 1;
                int endIdx2   = startEdgeIdx - maxEdgesNum + 1;
                while (startIdx2 >= edges.Count)
                {
                    startIdx2 -= edges.Count;
                }
                while (endIdx2 < startIdx2)
                {
                    endIdx2 += edges.Count;
                }
                for (int crntEdgeIdx = startIdx2; crntEdgeIdx < endIdx2; ++crntEdgeIdx)
                {
                    int edgeIdx = crntEdgeIdx < edges.Count ? crntEdgeIdx : 
                            crntEdgeIdx - edges.Count;                    

                    // extract the edge that we can check for the intersection
                    Line edge = edges[edgeIdx];

                    //// find intersection with candidate
                    // checking that edges have the same direction                    
                    float ip = edge.IntersectWithBounds(ray);
                    if (float.IsNaN(ip) || float.IsInfinity(ip) || ip < 0 || ip > 1)
                    {
                        continue;
                    }

                    // find the intersection point
                    float newMinIp = ray.Intersect(edge);

                    // A crossing strictly inside the trimmed line by an edge outside the first
                    // window would cut through the polygon, so the candidate is discarded.
                    if (newMinIp > 0 && newMinIp < 1)
                    {
                        // Wrong candidate
                        return null;
                    }
                }
            }            

            // The split line records the start edge and the edge it hits. It is not forced, unlike
            // the diagonal split.
            return new SplitLine(ray, startEdgeIdx, minIntersectionIdx, false);
        }     
    }
}
