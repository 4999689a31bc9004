using System;
using System.Drawing;

namespace Polygon.Decomposition
{
    /// <summary>
    /// A plain geometric segment from <see cref="Start"/> to <see cref="End"/>, used for the edges of a
    /// polygon and for the rays and split lines cast across it.
    /// </summary>
    public class Line : ICloneable
    {
        /// <summary>
        /// Relative tolerance for the parallel, perpendicular and on-the-line tests.
        /// </summary>
        private const double Tolerance = 0.0001;

        private PointF start;
        private PointF end;

        /// <summary>
        /// Creates a new line from <paramref name="start"/> to <paramref name="end"/>.
        /// </summary>
        public Line(PointF start, PointF end)
        {
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Gets the starting point of the line.
        /// </summary>
        public PointF Start
        {
            get { return start; }
        }

        /// <summary>
        /// Gets or sets the end point of the line.
        /// </summary>
        public PointF End
        {
            get { return end; }
            set { end = value; }
        }

        /// <summary>
        /// Gets the X component of the line's direction.
        /// </summary>
        public float DeltaX
        {
            get { return end.X - start.X; }
        }

        /// <summary>
        /// Gets the Y component of the line's direction.
        /// </summary>
        public float DeltaY
        {
            get { return end.Y - start.Y; }
        }

        /// <summary>
        /// Gets the length of the line.
        /// </summary>
        public float Length
        {
            get { return (float)Math.Sqrt((double)DeltaX * DeltaX + (double)DeltaY * DeltaY); }
        }

        /// <summary>
        /// Gets whether the line has no length.
        /// </summary>
        public bool IsNull
        {
            get { return start == end; }
        }

        /// <summary>
        /// Creates a copy of the line.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Turns the line clockwise by 90 degrees about its start point (X to the right, Y up).
        /// </summary>
        /// <returns>This line.</returns>
        public Line RotateCW()
        {
            end = new PointF(start.X + DeltaY, start.Y - DeltaX);
            return this;
        }

        /// <summary>
        /// Turns the line counter-clockwise by 90 degrees about its start point (X to the right, Y up).
        /// </summary>
        /// <returns>This line.</returns>
        public Line RotateCCW()
        {
            end = new PointF(start.X - DeltaY, start.Y + DeltaX);
            return this;
        }

        /// <summary>
        /// Finds where the endless extensions of this line and <paramref name="other"/> cross.
        /// </summary>
        /// <returns>The parameter t of the crossing on this line (0 at Start, 1 at End); infinity
        /// or NaN when the lines are parallel.</returns>
        public float Intersect(Line other)
        {
            double denominator = Cross(DeltaX, DeltaY, other.DeltaX, other.DeltaY);
            double numerator = Cross(other.start.X - start.X, other.start.Y - start.Y, other.DeltaX, other.DeltaY);
            return (float)(numerator / denominator);
        }

        /// <summary>
        /// Like <see cref="Intersect"/>, but tells parallel lines apart by their bounds.
        /// </summary>
        /// <returns>The parameter t of the crossing on this line; positive infinity when both lines
        /// lie on one line and overlap, negative infinity when they are parallel and do not.</returns>
        public float IntersectWithBounds(Line other)
        {
            if (!IsParallel(other))
            {
                return Intersect(other);
            }
            if (!OnExtension(other.start) || !OnExtension(other.end))
            {
                return float.NegativeInfinity;
            }
            float t1 = ParameterOf(other.start);
            float t2 = ParameterOf(other.end);
            return Math.Max(t1, t2) > 0 && Math.Min(t1, t2) < 1 ? float.PositiveInfinity : float.NegativeInfinity;
        }

        /// <summary>
        /// Gets the point at parameter <paramref name="t"/> (0 at Start, 1 at End).
        /// </summary>
        public PointF PointFromT(float t)
        {
            return new PointF(start.X + t * DeltaX, start.Y + t * DeltaY);
        }

        /// <summary>
        /// Determines whether <paramref name="point"/> lies on the line, within a small tolerance.
        /// </summary>
        public bool HasPoint(PointF point)
        {
            if (IsNull)
            {
                return point == start;
            }
            float t = ParameterOf(point);
            double tolerance = Tolerance * Math.Max(1, Length);
            return OnExtension(point) && t * Length >= -tolerance && (t - 1) * Length <= tolerance;
        }

        /// <summary>
        /// Determines whether this line is perpendicular to <paramref name="other"/>.
        /// </summary>
        public bool IsPerpendicular(Line other)
        {
            double dot = (double)DeltaX * other.DeltaX + (double)DeltaY * other.DeltaY;
            return Math.Abs(dot) <= Tolerance * Length * other.Length;
        }

        /// <summary>
        /// Determines whether this line is parallel to <paramref name="other"/>, in either direction.
        /// </summary>
        public bool IsParallel(Line other)
        {
            double cross = Cross(DeltaX, DeltaY, other.DeltaX, other.DeltaY);
            return Math.Abs(cross) <= Tolerance * Length * other.Length;
        }

        private bool OnExtension(PointF point)
        {
            double cross = Cross(DeltaX, DeltaY, point.X - start.X, point.Y - start.Y);
            return Math.Abs(cross) <= Tolerance * Length * Math.Max(1, Length);
        }

        private float ParameterOf(PointF point)
        {
            double dot = (double)(point.X - start.X) * DeltaX + (double)(point.Y - start.Y) * DeltaY;
            return (float)(dot / ((double)DeltaX * DeltaX + (double)DeltaY * DeltaY));
        }

        private static double Cross(double x1, double y1, double x2, double y2)
        {
            return x1 * y2 - y1 * x2;
        }
    }
}
