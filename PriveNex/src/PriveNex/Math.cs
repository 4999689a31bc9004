/*
 * Static geometry helpers for the sketch code: rectangle rotation, centring, growth and rounding,
 * polygon area, distances, slopes, angles in radians and degrees, point-to-line distances and a
 * decimal-to-eighths formatter. The class has no fields, so nothing is shared between calls.
 * Angles are measured with Y as given, so on a y-down screen positive angles turn clockwise.
 * RadiansToPoint is the base that DegreesToPoint, MeasureAngle and CroppedDistanceToLine build on.
 * DivideCorrectly supplies the infinite slopes that PointSlopeDistance handles for vertical lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace PriveNex
{
	static class Math
	{
		public static SizeF ScaleSize(SizeF size, float scale)
		{
			return new SizeF((size.Width * scale), (size.Height * scale));
		}
		/// <summary>
		/// Rotates the rectangle about its integer centre and returns the axis-aligned bounds of
		/// the result, each coordinate rounded with Convert.ToInt32. Example: (0,0,10,20) turned 90
		/// degrees about (5,10) has bounds (-5,5,20,10).
		/// </summary>
		public static Rectangle RotateRectangle(Rectangle rect, float rotation)
		{
			Matrix rotation_matrix = new Matrix();
			rotation_matrix.RotateAt(rotation, (PointF)PriveNex.Math.RectangleCenter(rect));
			GraphicsPath b = new GraphicsPath();
			b.AddRectangle(rect);
			b.Transform(rotation_matrix);

			return new Rectangle(Convert.ToInt32(b.GetBounds().X),
				Convert.ToInt32(b.GetBounds().Y),
				Convert.ToInt32(b.GetBounds().Width),
				Convert.ToInt32(b.GetBounds().Height));
		}
		/// <summary>
		/// Same as the integer overload but turns about the exact floating centre; the bounds are
		/// still rounded to whole numbers before being returned as a RectangleF.
		/// </summary>
		public static RectangleF RotateRectangle(RectangleF rect, float rotation)
		{
			Matrix rotation_matrix = new Matrix();
			rotation_matrix.RotateAt(rotation, PriveNex.Math.RectangleCenter(rect));
			GraphicsPath b = new GraphicsPath();
			b.AddRectangle(rect);
			b.Transform(rotation_matrix);

			return (RectangleF)new Rectangle(Convert.ToInt32(b.GetBounds().X),
				Convert.ToInt32(b.GetBounds().Y),
				Convert.ToInt32(b.GetBounds().Width),
				Convert.ToInt32(b.GetBounds().Height));
		}

		/// <summary>
		/// Polygon area by the shoelace formula. The first term closes the ring from the last point
		/// back to the first, and the absolute value makes winding order irrelevant. Example:
		/// (0,0),(1,0),(1,1),(0,1) sums to 2, giving 1. An empty list throws on the index.
		/// </summary>
		public static float Size(List<PointF> points)
		{
			float result = ((points[points.Count - 1].X * points[0].Y) - (points[0].X * points[points.Count - 1].Y));
			for (int n = 1; n < points.Count; n++)
			{
				result += ((points[n - 1].X * points[n].Y) - (points[n].X * points[n - 1].Y));
			}
			return 0.5f * System.Math.Abs(result);
		}
		/// <summary>
		/// Integer division truncates, so a width of 5 puts the centre 2 to the right of X.
		/// </summary>
		public static System.Drawing.Point RectangleCenter(Rectangle rect)
		{
			return new System.Drawing.Point(
				rect.X + (rect.Width / 2),
				rect.Y + (rect.Height / 2)
				);
		}
		public static PointF RectangleCenter(RectangleF rect)
		{
			return new PointF(
				rect.X + (rect.Width / 2),
				rect.Y + (rect.Height / 2)
				);
		}
		internal static bool IsNaN(float value)
		{
			// An ArithmeticException raised by the check is reported as NaN.
			try
			{
				return float.IsNaN(value);
			}
			catch(ArithmeticException)
			{
				return true;
			}
		}
		internal static bool IsNaN(double value)
		{
			try
			{
				return double.IsNaN(value);
			}
			catch (ArithmeticException)
			{
				return true;
			}
		}
		/// <summary>
		/// Offsets a rectangle by the given offset
		/// </summary>
		internal static System.Drawing.RectangleF TranslateRectangle(System.Drawing.RectangleF rect, PointF p)
		{
			// RectangleF is a struct passed by value, so only the returned copy is moved; the
			// caller's rectangle is untouched.
			rect.X += p.X;
			rect.Y += p.Y;
			return rect;
		}
		/// <summary>
		/// Returns B's RadiansToPoint angle minus A's, with no normalising; since each lies in
		/// [-π/2, 3π/2), the result can span about ±2π.
		/// </summary>
		internal static double MeasureAngle(PointF center, PointF a, PointF b)
		{
			double radiansToA = RadiansToPoint(center, a);
			double radiansToB = RadiansToPoint(center, b);
			return ((radiansToB) - (radiansToA));
		}
		internal static bool PointIsInRectangle(PointF p, RectangleF rect)
		{
			// All four edges are inclusive, so a point exactly on Right or Bottom counts as
			// inside.
			return (p.X >= rect.Left && p.X <= rect.Right && p.Y >= rect.Top && p.Y <= rect.Bottom);
		}
		/// <summary>
		/// Formats a value as its whole part plus the eighth at or below the remainder, using
		/// Unicode fraction glyphs.
		/// </summary>
		internal static string Fraction(decimal decimalValue)
		{
			decimalValue += new decimal(1, 0, 0, false, 3); //Rounding makes it so you can round fractions properly, if this isn't included, 3/16 inches would appear as 1/8 inches due to rounding errors.
			decimal temp = decimal.Truncate(decimalValue);
			decimal leftOverInches = decimalValue - temp;
			// Example: 2.3749 plus 0.001 is 2.3759; the remainder 0.3759 times 8 floors to 3,
			// giving "2 ⅜".
			int rightOfDecimal = (int)System.Math.Floor(leftOverInches * 8);
			string result = "";
			switch (rightOfDecimal)
			{
				case 0:
					result = temp.ToString();
					break;
				case 1:
					result = temp.ToString() + " ⅛";
					break;
				case 2:
					result = temp.ToString() + " ¼";
					break;
				case 3:
					result = temp.ToString() + " ⅜";
					break;
				case 4:
					result = temp.ToString() + " ½";
					break;
				case 5:
					result = temp.ToString() + " ⅝";
					break;
				case 6:
					result = temp.ToString() + " ¾";
					break;
				case 7:
					result = temp.ToString() + " ⅞";
					break;
				// Negative inputs land here: Truncate goes toward zero, so -1.5 leaves a remainder
				// of -0.499 after the nudge, which floors to -4 and prints only "-1".
				default:
					result = temp.ToString();
					break;
			}
			return result;
		}
		
		internal static float Distance(PointF a, PointF b)
		{
			return (float)System.Math.Sqrt(System.Math.Pow(a.X - b.X, 2) + System.Math.Pow(a.Y - b.Y, 2));
		}
		/// <summary>
		/// Distance from the origin.
		/// </summary>
		internal static float Distance(PointF a)
		{
			return Distance(new PointF(0, 0), a);
		}
		internal static PointF Midpoint(PointF a, PointF b)
		{
			return new PointF(
				(a.X + b.X) / 2,
				(a.Y + b.Y) / 2
				);
		}
		public static float Slope(PointF a, PointF b)
		{
			float deltaY = b.Y - a.Y;
			float deltaX = b.X - a.X;
			float result = DivideCorrectly(deltaY , deltaX);

			
			return result;

		}
		/// <summary>
		/// A zero denominator maps to an infinity signed by the numerator, with 0/0 giving positive
		/// infinity. Slope relies on this, so vertical segments return ±infinity instead of NaN.
		/// </summary>
		internal static float DivideCorrectly(float numerator, float denominator)
		{
			if (denominator == 0)
			{
				if (numerator >= 0)
					return float.PositiveInfinity;
				else
					return float.NegativeInfinity;
			}
				
			else
			{
				return numerator / denominator;
			}
		}
		/// <summary>
		/// Negative reciprocal of the slope by plain float division, so a horizontal segment yields
		/// an infinity or NaN by IEEE rules rather than through DivideCorrectly.
		/// </summary>
		internal static float InverseSlope(PointF a, PointF b)
		{
			return -1.0f * (b.X - a.X) / (b.Y - a.Y);
		}
		internal static PointF AddPoints(PointF a, PointF b)
		{
			return new PointF(a.X + b.X, a.Y + b.Y);
		}
		internal static PointF AddX(PointF point, float x)
		{
			return new PointF(point.X + x, point.Y); ;
		}
		internal static PointF AddY(PointF point, float y)
		{
			return new PointF(point.X, point.Y + y);
		}
		internal static PointF SubtractPoints(PointF a, PointF b)
		{
			return AddPoints(a, new PointF(-1.0f * b.X, -1.0f * b.Y));
		}
		internal static PointF MultiplyPoint(PointF a, float factor)
		{
			return new PointF(a.X * factor, a.Y * factor);
		}
		/// <summary>
		/// Moves the given distance along a line of the given slope. Positive infinity moves toward
		/// larger Y and negative infinity toward smaller Y.
		/// </summary>
		internal static PointF PointSlopeDistance(PointF point, float slope, float distance)
		{
			if (float.IsPositiveInfinity(slope))
			{
				return new PointF(point.X, point.Y + distance);
			}
			else if (float.IsNegativeInfinity(slope))
			{
				return new PointF(point.X, point.Y - distance);
			}
				
			else if (System.Math.Abs(slope) > 1)
			{
				// Steep slopes derive deltaX from the angle to the Y axis, and deltaY then comes
				// out positive for either sign of slope. Example: slope 2 gives angle atan(0.5),
				// deltaX 0.447·distance and deltaY 0.894·distance.
				float angle = (System.Convert.ToSingle(System.Math.Atan(1.0 / slope)));
				float deltaX = distance * System.Convert.ToSingle(System.Math.Sin(angle));
				float deltaY = deltaX * slope;
				return new PointF(point.X + deltaX, point.Y + deltaY);
			}
			else
			{
				// Shallow slopes use cos(atan(slope)), which is positive, so the move always heads
				// toward larger X.
				float angle = System.Convert.ToSingle((System.Math.Atan(slope)));
				float deltaX = distance * (System.Convert.ToSingle(System.Math.Cos(angle)));
				float deltaY = deltaX * slope;
				return new PointF(point.X + deltaX, point.Y + deltaY);
			}
		}

		/// <summary>
		/// Grows the rectangle to include the point, and an empty rectangle is first placed on the
		/// point with zero size. Example: Empty plus (3,4) gives (3,4,0,0); adding (1,6) then
		/// widens it to (1,4,2,2).
		/// </summary>
		internal static RectangleF AddPointToRectangle(RectangleF a, PointF b)
		{
			
			if (a == RectangleF.Empty)
			{
				a.X = b.X;
				a.Y = b.Y;
			}
			if (a.X > b.X)
			{
				a.Width += a.X - b.X;
				a.X = b.X;
			}
			if (a.Y > b.Y)
			{
				a.Height += a.Y - b.Y;
				a.Y = b.Y;
			}
			if (a.Right < b.X)
			{
				a.Width += b.X - a.Right;
			}
			if (a.Bottom < b.Y)
			{
				a.Height += b.Y - a.Bottom;
			}
			return a;
		}

		/// <summary>
		/// Angle from the origin to p.
		/// </summary>
		internal static double RadiansToPoint(PointF p)
		{
			return RadiansToPoint(PointF.Empty, p);
		}
		/// <summary>
		/// Same angle in degrees, shifted into [0, 360): -90 becomes 270.
		/// </summary>
		internal static double DegreesToPoint(PointF center, PointF p)
		{
			double radians = RadiansToPoint(center, p);
			double result = ConvertRadiansToDegrees(radians);
			if (result < 0)
				result += 360;
			return result;
		}
		/// <summary>
		/// Wraps into [0, 360) in steps of 360: -30 becomes 330 and 725 becomes 5.
		/// </summary>
		internal static double MakeDegreesStandard(double angle)
		{
			while (angle < 0)
				angle += 360;
			while (angle >= 360)
				angle -= 360;
			return angle;
		}
		/// <summary>
		/// Both ends are exclusive and the order of range1 and range2 does not matter; when they
		/// are equal only an exact match counts.
		/// </summary>
		internal static bool IsBetween(double numberToCheck, double range1, double range2)
		{
			if (range1 == range2)
				return numberToCheck == range1;
			else if (range1 < range2)
				return numberToCheck > range1 &&
					numberToCheck < range2;
			else
				return numberToCheck > range2 &&
					numberToCheck < range1;
		}
		/// <summary>
		/// Inclusive arc test after normalising all three angles. When start exceeds end the arc
		/// crosses 0: start 350 and end 10 accept 5, since 5 ≤ 10.
		/// </summary>
		internal static bool IsAngleBetween(double angleToCheck, double startAngle, double endAngle)
		{
			angleToCheck = Math.MakeDegreesStandard(angleToCheck);
			startAngle = Math.MakeDegreesStandard(startAngle);
			endAngle = Math.MakeDegreesStandard(endAngle);
			if (startAngle == endAngle)
				return angleToCheck == startAngle;
			else if (startAngle < endAngle)
				return angleToCheck >= startAngle &&
					angleToCheck <= endAngle;
			else
				return angleToCheck >= startAngle ||
					angleToCheck <= endAngle;
		}
		internal static double ConvertRadiansToDegrees(double radians)
		{
			return (radians * 180.0) / System.Math.PI;
		}
		internal static double ConvertDegreesToRadians(double degrees)
		{
			return (degrees / 180.0) * System.Math.PI;
		}

		/// <summary>
		/// returns the angle needed to draw the line in standard position
		/// </summary>
		public static double RadiansToPoint(PointF center, PointF p)
		{
			double result;
			// Coincident and axis-aligned cases are answered directly so the atan below never
			// divides by zero.
			if(center == p)
			{
				result = 0;
			}
			else if(center.Y == p.Y && center.X < p.X)
			{
				result = 0;
			}
				
			else if(center.Y == p.Y && center.X > p.X)
			{
				result =  System.Math.PI;
			}
			else if(center.X == p.X && center.Y > p.Y)
			{
				result = -System.Math.PI * 0.5;
			}
			else if(center.X == p.X && center.Y < p.Y)
			{
				result = System.Math.PI * 0.5;
			}
			else
			{
				// Atan covers (-π/2, π/2) for points to the right, and adding π for points to the
				// left gives (π/2, 3π/2), so the overall range is [-π/2, 3π/2). Example: centre
				// (0,0) and p (-1,-1) give π/4 + π = 5π/4.
				result = System.Math.Atan((center.Y - p.Y) / (center.X - p.X));
				if (center.X > p.X)
				{
					result += System.Math.PI;
				}
			}
			System.Diagnostics.Debug.Assert(!double.IsNaN(result), "Angle should not be NaN");
			return result;
		}
		/// <summary>
		/// The angle is in radians, as Math.Cos and Math.Sin expect.
		/// </summary>
		internal static PointF PointAngleDistance(PointF point, float angle, float distance)
		{
			return new PointF(
				point.X + (float)(System.Math.Cos(angle) * distance),
				point.Y + (float)(System.Math.Sin(angle) * distance)
			);
		}
		/// <summary>
		/// Signed perpendicular distance from p to the infinite line through the two points; a
		/// zero-length line returns 0.
		/// </summary>
		internal static float DistanceToLine(PointF p, PointF lineStart, PointF lineEnd)
		{
			float vx = p.X - lineStart.X;
			float vy = p.Y - lineStart.Y;
			float ux = lineEnd.X - lineStart.X;
			float uy = lineEnd.Y - lineStart.Y;
			// n1 becomes the projection parameter t = (v·u)/|u|², so the foot of the perpendicular
			// is lineStart + t·u; t is not clamped to the segment.
			float n1 = vx * ux + vy * uy;

			float n2 = Math.Distance(lineStart, lineEnd);
			float distance = System.Convert.ToSingle(System.Math.Pow(n2, 2));
			if (distance != 0)
				n1 /= distance;
			else
				return 0;
			n1 = Math.Distance(p, new PointF(
				lineStart.X + n1 * (lineEnd.X - lineStart.X),
				lineStart.Y + n1 * (lineEnd.Y - lineStart.Y))
				);
			float slope = Math.DivideCorrectly(lineStart.Y - lineEnd.Y, lineStart.X - lineEnd.X);
			// The sign starts from which side of y = slope·(x − startX) + startY the point lies
			// on, then flips for a leftward or upward-running line. Example: line (0,0)→(10,0)
			// with p (5,3) gives -3, p (5,-3) gives 3, and reversing the line to (10,0)→(0,0)
			// turns the first into 3.
			int firstOption = 1;
			if (lineStart.Y != lineEnd.Y && lineStart.X != lineEnd.X)
			{
				// slope / |slope| converts to the sign of the slope, +1 or -1.
				if (System.Convert.ToInt32(slope / System.Math.Abs(slope)) == 1)
				{

					if (slope * (p.X - lineStart.X) + lineStart.Y < p.Y)
					{
						if (lineStart.X > lineEnd.X)
						{
							firstOption = -1 * System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
						else
						{
							firstOption = System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
					}
					else
					{
						if (lineStart.X > lineEnd.X)
						{
							firstOption = System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
						else
						{
							firstOption = -1 * System.Convert.ToInt32(slope / System.Math.Abs(slope));

						}
					}
				}
				else
				{
					if (slope * (p.X - lineStart.X) + lineStart.Y < p.Y)
					{
						if (lineStart.X > lineEnd.X)
						{
							firstOption = -1 * System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
						else
						{
							firstOption = System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
					}
					else
					{
						if (lineStart.X > lineEnd.X)
						{
							firstOption = System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
						else
						{
							firstOption = -1 * System.Convert.ToInt32(slope / System.Math.Abs(slope));
						}
					}


				}
			}
			else
			{
				// Horizontal or vertical lines skip the slope test: firstOption becomes -1 when p
				// has a larger Y, or a larger X, than the line.
				if (lineStart.Y == lineEnd.Y)
				{
					if (lineStart.Y < p.Y)
					{
						firstOption = -1;
					}
				}
				if (lineStart.X == lineEnd.X)
				{
					if (lineStart.X < p.X)
					{
						firstOption = -1;
					}
				}
				
			}
			if (lineEnd.X < lineStart.X)
			{
				firstOption = firstOption * -1;
			}
			if (lineEnd.Y > lineStart.Y)
			{
				firstOption = firstOption * -1;
			}
			return firstOption * n1;
		}
		/// <summary>
		/// calculates the distance from a point to a line, returns a very large number if the point is outside the line segment
		/// </summary>
		internal static float CroppedDistanceToLine(PointF p, PointF lineStart, PointF lineEnd)
		{
			float i;
			// Absolute distance to the infinite line; the rotation below only decides whether p
			// falls within the segment's span.
			i = System.Math.Abs(DistanceToLine(p, lineStart, lineEnd));
			float angle = (float)DegreesToPoint(lineStart, lineEnd);
			Matrix matrix = new Matrix();
			// Matrix.Rotate takes degrees, and turning by minus the line's direction lays the
			// segment along +X, so p's X can be compared with both ends. Example: line
			// (0,0)-(10,0) with p (12,1) gives 10000, while p (5,1) gives 1.
			matrix.Rotate(-1 * angle);
			PointF[] pArray = { p, lineStart, lineEnd };
			matrix.TransformPoints(pArray);
			p = pArray[0];
			lineStart = pArray[1];
			lineEnd = pArray[2];
			if (p.X < lineStart.X)
			{
				i = 10000;
			}
			else if (p.X > lineEnd.X)
			{
				i = 10000;
			}
			return i;

		}
		internal static bool WithinOneThousanth(float number1, float number2)
		{
			// The 0.001 tolerance is inclusive.
			return System.Math.Abs(number1-number2) <= 0.001;

		}
		/// <summary>
		/// Foot of the perpendicular from the point onto the line, with horizontal and vertical
		/// lines handled directly.
		/// </summary>
		internal static PointF GetPerpendicularPointOnLine(Line line, PointF pointToCalculateFrom)
		{
			PointF perpendicularPoint;
			double lineSlope = line.Slope;
			if (lineSlope == 0)
			{
				perpendicularPoint = new PointF(pointToCalculateFrom.X, line.Start.Y);
			}
			else if (double.IsInfinity(lineSlope))
			{
				perpendicularPoint = new PointF(line.Start.X, pointToCalculateFrom.Y);
			}
			else
			{
				// YIntercept returns y + x·slope for both lines; the X of the intersection is
				// solved from those two values and negated before the point is built.
				double perpendicularSlope = -1.0 / lineSlope;
				double bOfLine = YIntercept(lineSlope, line.Start.Location);
				double bOfPerpendicularLine = YIntercept(perpendicularSlope, pointToCalculateFrom);
				double negativeXOfIntersection = (bOfPerpendicularLine - bOfLine) / (lineSlope - perpendicularSlope);
				double yValueOfIntersection = lineSlope * negativeXOfIntersection + bOfLine;
				negativeXOfIntersection *= -1;
				perpendicularPoint = new PointF((float)negativeXOfIntersection, (float)yValueOfIntersection);

			}

			return perpendicularPoint;
		}
		internal static double YIntercept(double slope, PointF anyPointOnLine)
		{
			double result = anyPointOnLine.Y + ((anyPointOnLine.X) * (slope));

			return result;
		}
		/// <summary>
		/// Floors the location and ceils the size separately: (1.5, 2.2, 3.1, 4.0) becomes (1, 2,
		/// 4, 4).
		/// </summary>
		internal static Rectangle ConvertRectangleFToRectangle(RectangleF rect)
		{
			int x = (int)System.Math.Floor(rect.X);
			int y = (int)System.Math.Floor(rect.Y);
			int width = (int)System.Math.Ceiling(rect.Width);
			int height = (int)System.Math.Ceiling(rect.Height);
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// Midpoint of the farthest-apart pair, found by comparing every ordered pair. Empty input
		/// gives PointF.Empty and one point gives itself. Ties keep the first pair found, and if
		/// all points coincide the first two are used. Example: (0,0), (4,0), (1,1) gives (2,0).
		/// </summary>
		internal static PointF GetCenterOfPoints(PointF[] allPoints)
		{
			if (allPoints.Length == 0) return PointF.Empty;
			if (allPoints.Length == 1) return allPoints[0];
			PointF a = allPoints[0];
			PointF b = allPoints[1];
			float distance = 0;
			foreach (PointF p1 in allPoints)
			{
				foreach (PointF p in allPoints)
				{
					if (PriveNex.Math.Distance(p1, p) > distance)
					{
						distance = PriveNex.Math.Distance(p1, p);
						a = p1;
						b = p;
					}
				}
			}
			PointF result = Math.Midpoint(a, b);
			return result;
			
		}
	}
}
