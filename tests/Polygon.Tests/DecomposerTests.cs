/*
 * Checks how decomposers split a polygon outline into rectangles, triangles and trapezia. P builds
 * outlines from coordinate pairs. Normalize installs the three recognizers and an optional time
 * limit before calling Decomposer.Normalize. Area and AssertPrimitivesFilling confirm that the
 * pieces are primitives whose areas add up to the outline's. The plain Decomposer keeps a
 * trapezium whole, while TrapeziumAwareDecomposer splits trapezia, and the last test checks that
 * SplitLineCollection merges a repeated cut.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Polygon.Decomposition;
using Polygon.Decomposition.Limits;
using Polygon.Decomposition.PrimitiveRecognizers;
using Xunit;
using Shape = Polygon.Decomposition.Polygon;

namespace Polygon.Tests
{
    public class DecomposerTests
    {
        private static readonly IRecognizer Rectangle = new RectangleRecognizer(), Triangle = new TriangleRecognizer();

        private static List<PointF> P(params float[] xy)
        {
            var points = new List<PointF>();
            // Reads the values as x, y pairs, so the count must be even; an odd count would index
            // past the end.
            for (int i = 0; i < xy.Length; i += 2) points.Add(new PointF(xy[i], xy[i + 1]));
            return points;
        }

        // The recognizers PolygonBreakdownCalculator hands in.
        private static List<List<PointF>> Normalize(Decomposer decomposer, List<PointF> area, int timeToRun = -1)
        {
            decomposer.PrimitiveRecognizers = new List<IRecognizer> { new RectangleRecognizer(), new TriangleRecognizer(), new TrapeziumRecognizer() };
            // A negative timeToRun, the default, leaves the decomposer's own limit in place.
            if (timeToRun >= 0) decomposer.DecompositionLimit = new TimeLimit { TimeToRun = timeToRun };
            return decomposer.Normalize(area);
        }

        private static double Area(List<PointF> p)
        {
            double sum = 0;
            // Shoelace formula, computed in double; the absolute value makes the result
            // independent of winding direction.
            for (int i = 0; i < p.Count; i++) sum += (double)p[i].X * p[(i + 1) % p.Count].Y - (double)p[(i + 1) % p.Count].X * p[i].Y;
            return Math.Abs(sum / 2);
        }

        private static bool Is(IRecognizer recognizer, List<PointF> piece) => recognizer.IsOneOfAKind(Shape.FromPoints(piece).Edges);

        private static void AssertPrimitivesFilling(List<PointF> outline, List<List<PointF>> pieces)
        {
            Assert.All(pieces, p => Assert.True(Is(Rectangle, p) || Is(Triangle, p) || new TrapeziumRecognizer().IsOneOfAKind(Shape.FromPoints(p).Edges)));
            // Areas are compared to 2 decimal places to allow for rounding in the cuts.
            Assert.Equal(Area(outline), pieces.Sum(Area), 2);
        }

        [Fact]
        public void RectangleStaysOnePiece()
        {
            // drawn clockwise on the screen, with a point in the middle of the top side
            var pieces = Normalize(new TrapeziumAwareDecomposer(), P(0, 0, 10, 0, 20, 0, 20, 10, 0, 10));

            var piece = Assert.Single(pieces);
            Assert.True(Is(Rectangle, piece));
            // 20 × 10 = 200, so the point in the middle of the top side adds no piece.
            Assert.Equal(200, Area(piece));
        }

        [Fact]
        public void LShapeBecomesTwoRectangles()
        {
            var pieces = Normalize(new TrapeziumAwareDecomposer(), P(0, 20, 10, 20, 10, 10, 20, 10, 20, 0, 0, 0));

            Assert.Equal(2, pieces.Count);
            Assert.All(pieces, p => Assert.True(Is(Rectangle, p)));
            // The 20 by 20 square minus a 10 by 10 corner: 400 - 100 = 300, split as 100 + 200.
            Assert.Equal(new double[] { 100, 200 }, pieces.Select(Area).OrderBy(a => a));
        }

        [Fact]
        public void RightTrapeziumIsKeptOrSplitIntoARectangleAndATriangle()
        {
            var trapezium = P(0, 0, 10, 0, 20, 10, 0, 10);

            // The plain decomposer keeps the four-cornered trapezium as one piece.
            Assert.Equal(4, Assert.Single(Normalize(new Decomposer(), trapezium)).Count);

            var pieces = Normalize(new TrapeziumAwareDecomposer(), trapezium);
            Assert.Equal(2, pieces.Count);
            // The cut at x = 10 leaves a 10 by 10 rectangle and a triangle with legs 10 and 10,
            // whose area is 50.
            Assert.Equal(100, Area(Assert.Single(pieces, p => Is(Rectangle, p))));
            Assert.Equal(50, Area(Assert.Single(pieces, p => Is(Triangle, p))));
        }

        [Fact]
        public void PieceAreasAddUpToTheOutline()
        {
            var outline = P(0, 0, 30, 0, 30, 10, 25, 20, 10, 25, 0, 10, 5, 5);

            var pieces = Normalize(new TrapeziumAwareDecomposer(), outline);

            Assert.True(pieces.Count > 1);
            AssertPrimitivesFilling(outline, pieces);
        }

        [Fact]
        public void TimeLimitStopsALongSearchWithAValidBreakdown()
        {
            // the full search over this outline takes half a minute
            var outline = P(0, 0, 30, 0, 34, 6, 40, 4, 44, 12, 38, 20, 30, 18, 26, 26, 16, 22, 10, 28, 2, 20, 6, 12, -4, 8, -2, 4);
            var decomposer = new TrapeziumAwareDecomposer();
            var clock = Stopwatch.StartNew();

            // The search is given a 200 ms limit; 5 s leaves room for setup and building the
            // pieces while staying far below the full search.
            var pieces = Normalize(decomposer, outline, 200);

            Assert.InRange(clock.ElapsedMilliseconds, 0, 5000);
            Assert.True(decomposer.EvaluatedDecompositionStates > 0);
            AssertPrimitivesFilling(outline, pieces);
        }

        [Fact]
        public void SquareCutsWinOverDiagonalsThatGiveAsFewPieces()
        {
            // A 30 by 30 square with a 10 by 20 notch from the top: 900 - 200 = 700, for instance
            // 300 + 300 + 100.
            var pieces = Normalize(new TrapeziumAwareDecomposer(), P(0, 0, 30, 0, 30, 30, 20, 30, 20, 10, 10, 10, 10, 30, 0, 30));

            Assert.Equal(3, pieces.Count);
            Assert.All(pieces, p => Assert.True(Is(Rectangle, p)));
        }

        [Fact]
        public void OutlinesThatEncloseNothingGiveNull()
        {
            // Two points, then four points on one line: neither outline encloses any area.
            Assert.Null(Normalize(new Decomposer(), P(0, 0, 10, 10)));
            Assert.Null(Normalize(new Decomposer(), P(0, 0, 10, 0, 20, 0, 5, 0)));
        }

        [Fact]
        public void OtherTrapeziaSplitOffTwoTrianglesOrAlongTheShorterDiagonal()
        {
            var isosceles = Normalize(new TrapeziumAwareDecomposer(), P(0, 0, 30, 0, 20, 10, 10, 10));
            // Bases 30 and 10, height 10: the 10 by 10 middle rectangle plus two triangles of 50
            // each make up the 200 total.
            Assert.Equal(new[] { false, true, true }, isosceles.Select(p => Is(Triangle, p)).OrderBy(t => t));
            Assert.True(Is(Rectangle, isosceles.Single(p => !Is(Triangle, p))));

            // each cut square to the parallel sides leaves a quad that is no trapezium
            var skew = P(0, 0, 10, 0, 40, 10, 25, 10);
            var pieces = Normalize(new TrapeziumAwareDecomposer(), skew);
            Assert.Equal(2, pieces.Count);
            // Both pieces share the shorter diagonal, from (10,0) to (25,10), about 18 long
            // against about 41 for the other one.
            Assert.All(pieces, p => Assert.Contains(new PointF(10, 0), p));
            Assert.All(pieces, p => Assert.Contains(new PointF(25, 10), p));
            // (10 + 15) / 2 × 10 = 125.
            Assert.Equal(Area(skew), pieces.Sum(Area), 2);
        }

        [Fact]
        public void TheSameCutAddedAgainIsKeptOnceWithTheHigherPreference()
        {
            var cuts = new SplitLineCollection();
            var low = new SplitLine(new Line(new PointF(0, 0), new PointF(10, 5)), 0, 2, true);
            var normal = new SplitLine(new Line(new PointF(10, 5), new PointF(0, 0)), 1, 3, false) { Preference = SplitLinePreference.GeometricalRegularityNormal };

            cuts.Add(low);
            cuts.Add(normal);
            // Same indexes as low but a different end point, so it is a different cut and is kept.
            cuts.Add(new SplitLine(new Line(new PointF(0, 0), new PointF(10, 6)), 0, 2, true));

            // The cut named normal is the same segment as low in reverse, so it merges into low
            // and raises low's preference, leaving 2 cuts.
            Assert.Equal(2, cuts.Count);
            Assert.Same(low, cuts.Cast<SplitLine>().First());
            Assert.Equal(SplitLinePreference.GeometricalRegularityNormal, low.Preference);
        }
    }
}
