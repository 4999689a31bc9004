using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Polygon.Decomposition;
using Polygon.Decomposition.Limits;
using Polygon.Decomposition.PrimitiveRecognizers;

namespace PriveNex
{
    /// <summary>
    /// Breaks the closed areas of a sketch into triangles, and the arcs of their walls into
    /// segments, to show how each size is worked out. The pieces are areas drawn into a copy of
    /// the sketch.
    /// </summary>
    public static class BreakdownCalculator
    {
        /// <summary>
        /// Milliseconds the triangle search may take for one area before it settles for the first
        /// triangles it finds.
        /// </summary>
        private const int TimeToRunPerArea = 1000;

        public static BreakdownResults Calculate(Sketch sketch)
        {
            Sketch copy = new Sketch(sketch);
            List<BreakdownResults.AreaBreakdown> breakdowns = new List<BreakdownResults.AreaBreakdown>();
            foreach (Area area in new List<Area>(copy.Areas))
            {
                if (!area.Continuous)
                    continue;
                BreakdownResults.AreaBreakdown breakdown = new BreakdownResults.AreaBreakdown(area);
                List<PointF> corners = new List<PointF>();
                foreach (Line line in area.GetLinesInOrder())
                {
                    corners.Add(line.Start.Location);
                }
                // The decomposer takes the corners clockwise on screen.
                bool clockwise = Polygon.Decomposition.Polygon.SignedAreaOf(corners) > 0;
                if (!clockwise)
                {
                    corners.Reverse();
                }

                Decomposer decomposer = new Decomposer();
                decomposer.PrimitiveRecognizers = new List<IRecognizer> { new TriangleRecognizer() };
                TimeLimit limit = new TimeLimit();
                limit.TimeToRun = TimeToRunPerArea;
                decomposer.DecompositionLimit = limit;
                List<List<PointF>> triangles = decomposer.Normalize(corners);
                if (triangles != null)
                {
                    foreach (List<PointF> triangle in triangles)
                    {
                        breakdown.AddBreakdownArea(PolygonBreakdownCalculator.MakeArea(triangle, copy));
                    }
                }

                // An arc adds to the area when it bulges the way the corners turn.
                foreach (Line line in area.Lines)
                {
                    if (line.ArcHeight == 0)
                        continue;
                    Area segment = PolygonBreakdownCalculator.MakeArea(new List<PointF> { line.Start.Location, line.End.Location }, copy);
                    segment.Lines[0].ArcHeight = line.ArcHeight;
                    breakdown.AddArc(segment, line.ArcSegmentArea > 0 == clockwise);
                }
                breakdowns.Add(breakdown);
            }
            copy.DeselectAll();
            return new BreakdownResults(copy, breakdowns.ToArray());
        }

        /// <summary>
        /// Gives a breakdown piece its look: an outline of thin dashed walls with their lengths,
        /// no fill and no labels of its own (the summary table lists its size).
        /// </summary>
        public static void FormatArea(Area area)
        {
            area.NameLabel.Visible = false;
            area.DimensionLabel.Visible = false;
            area.ForeColor = Color.Transparent;
            area.BackColor = Color.Transparent;
            foreach (Line line in area.Lines)
            {
                line.Color = Color.DimGray;
                line.DashStyle = DashStyle.Dash;
                line.Width = 1;
            }
        }

        public class BreakdownResults
        {
            private readonly Sketch sketch;
            private readonly AreaBreakdown[] breakdowns;

            public BreakdownResults(Sketch sketch, AreaBreakdown[] breakdowns)
            {
                this.sketch = sketch;
                this.breakdowns = breakdowns;
            }

            /// <summary>
            /// The copy of the sketch the pieces are drawn into.
            /// </summary>
            public Sketch Sketch
            {
                get { return sketch; }
            }

            public AreaBreakdown[] Breakdowns
            {
                get { return breakdowns; }
            }

            /// <summary>
            /// The size of all pieces together, arcs that cut into an area taken off, in square
            /// units of the sketch (such as square feet).
            /// </summary>
            public float TotalArea
            {
                get
                {
                    double total = 0;
                    foreach (AreaBreakdown breakdown in breakdowns)
                    {
                        foreach (Area piece in breakdown.Triangles)
                        {
                            total += piece.Size;
                        }
                        foreach (AreaBreakdown.Arc arc in breakdown.Arcs)
                        {
                            total += arc.Additive ? arc.Area.Size : -arc.Area.Size;
                        }
                    }
                    float pixelsPerUnit = sketch.UOM.PixelsPerUnit;
                    return (float)(total / (pixelsPerUnit * pixelsPerUnit));
                }
            }

            /// <summary>
            /// The pieces of one area: triangles (or other shapes a finer breakdown found) and
            /// the segments of its arcs.
            /// </summary>
            public class AreaBreakdown
            {
                private readonly Area area;
                private readonly List<Area> triangles = new List<Area>();
                private readonly List<Arc> arcs = new List<Arc>();

                public AreaBreakdown(Area area)
                {
                    this.area = area;
                }

                public Area Area
                {
                    get { return area; }
                }

                public Area[] Triangles
                {
                    get { return triangles.ToArray(); }
                }

                public Arc[] Arcs
                {
                    get { return arcs.ToArray(); }
                }

                public void ClearTriangles()
                {
                    triangles.Clear();
                }

                public void AddBreakdownArea(Area piece)
                {
                    triangles.Add(piece);
                }

                internal void AddArc(Area segment, bool additive)
                {
                    arcs.Add(new Arc(segment, additive));
                }

                /// <summary>
                /// The segment between an arced wall and its chord: Lines[0] is the arc, Lines[1]
                /// the chord.
                /// </summary>
                public class Arc
                {
                    public readonly Area Area;
                    public readonly bool Additive;

                    public Arc(Area area, bool additive)
                    {
                        Area = area;
                        Additive = additive;
                    }
                }
            }
        }
    }
}
