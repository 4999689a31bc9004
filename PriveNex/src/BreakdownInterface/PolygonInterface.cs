/*
 * Contract for turning one list of points into a list of point lists.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BreakdownInterface
{
    public interface PolygonInterface
    {
        List<List<PointF>> Normalize(List<PointF> area);
    }
}
