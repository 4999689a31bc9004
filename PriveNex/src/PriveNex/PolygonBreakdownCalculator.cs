/*
 * Splits each area of a sketch into rectangles, triangles and trapezia, and picks between that
 * split and a plain triangle split. Calculate first runs BreakdownCalculator.Calculate. It then
 * replaces each breakdown's triangles with pieces from TrapeziumAwareDecomposer, which MakeArea
 * turns into areas on the sketch of that same result. ChooseBetterBreakdownCalculate runs both
 * calculations and compares their total areas. If the totals differ by more than the tolerance, it
 * shows a message and returns the triangle result; otherwise it returns the polygon result.
 */
using Polygon;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PriveNex
{

    public class PolygonBreakdownCalculator
    {

        public static BreakdownCalculator.BreakdownResults ChooseBetterBreakdownCalculate(Sketch origionalSketch, Form parentForm)
        {
            BreakdownCalculator.BreakdownResults triangleBreakdownResults = BreakdownCalculator.Calculate(origionalSketch);
            BreakdownCalculator.BreakdownResults polygonBreakdownResults = PolygonBreakdownCalculator.Calculate(origionalSketch);

            float triangleBreakdownTotal = triangleBreakdownResults.TotalArea;
            float polygonBreakdownTotal = polygonBreakdownResults.TotalArea;


            // Absolute tolerance in area units: totals of 100.000 and 100.008 differ by 0.008, so
            // the polygon result is kept, while 100.000 and 100.020 fall back to triangles.
            float acceptableDifference = 0.01f;

            float diffOfPolygonBreakdownAndTriangleBreakdown = System.Math.Abs(triangleBreakdownTotal - polygonBreakdownTotal);

            if (diffOfPolygonBreakdownAndTriangleBreakdown > acceptableDifference)
            {
                MessageBox.Show("Triangle breakdown was used because polygon breakdown was not within range. Difference: " + diffOfPolygonBreakdownAndTriangleBreakdown.ToString());
                return triangleBreakdownResults;
            }
            else
            {

                return polygonBreakdownResults;
            }



        }



        /// <summary>
        /// Returns the triangle-breakdown result object itself, with each breakdown's triangles
        /// swapped for decomposed pieces, rather than building a new result.
        /// </summary>
        public static BreakdownCalculator.BreakdownResults Calculate(Sketch origionalSketch)
        {
            try
            {
                BreakdownCalculator.BreakdownResults triangleBreakdownSpace = BreakdownCalculator.Calculate(origionalSketch);
                Sketch triangleBreakdownSketch = triangleBreakdownSpace.Sketch;


                foreach (BreakdownCalculator.BreakdownResults.AreaBreakdown polyorzero in triangleBreakdownSpace.Breakdowns)
                {
                    // The 10-second budget is shared by all breakdowns, not given to each one.
                    float timeToRun = 10.0f; //seconds

                    //old breakdowns will have been left by the previous method. 
                    List<Area> oldTriangles = new List<Area>(polyorzero.Triangles);
                    // Iterates a copy, so the loop does not depend on whether Delete changes
                    // polyorzero.Triangles.
                    foreach (Area old in oldTriangles)
                    {
                        old.Delete();
                    }
                    polyorzero.ClearTriangles();


                    //Get points in order
                    List<PointF> polygon = new List<PointF>();
                    // Taking each line's start point gives one vertex per edge, in boundary order,
                    // without repeating the closing point.
                    Line[] startingOrderedLines = polyorzero.Area.GetLinesInOrder();
                    foreach (var line in startingOrderedLines)
                    {
                        polygon.Add(line.Start.Location);
                    }

                    Polygon.Decomposition.TrapeziumAwareDecomposer decomp = new Polygon.Decomposition.TrapeziumAwareDecomposer();


                    List<Polygon.Decomposition.PrimitiveRecognizers.IRecognizer> defaultRecognizers = new List<Polygon.Decomposition.PrimitiveRecognizers.IRecognizer>(2);
                    defaultRecognizers.Add(new Polygon.Decomposition.PrimitiveRecognizers.RectangleRecognizer());
                    defaultRecognizers.Add(new Polygon.Decomposition.PrimitiveRecognizers.TriangleRecognizer());
                    defaultRecognizers.Add(new Polygon.Decomposition.PrimitiveRecognizers.TrapeziumRecognizer());

                    Polygon.Decomposition.Limits.TimeLimit decompositionLimits = new Polygon.Decomposition.Limits.TimeLimit();
                    // Milliseconds per breakdown, for example 4 breakdowns give 1000 * 10 / 4 =
                    // 2500. The loop body never runs when there are no breakdowns, so the division
                    // is never by zero.
                    decompositionLimits.TimeToRun = System.Convert.ToInt32(1000 * timeToRun / triangleBreakdownSpace.Breakdowns.Length);


                    decomp.DecompositionLimit = decompositionLimits;
                    decomp.PrimitiveRecognizers = defaultRecognizers;




                    // Fewer than three vertices cannot enclose an area; such a breakdown keeps no
                    // pieces, since its triangles were already deleted.
                    if (polygon.Count > 2)
                    {

                        var nullCheck = decomp.Normalize(polygon);

                        // Debug.Assert only fires in debug builds; otherwise a null result leaves
                        // the breakdown with no pieces.
                        if (nullCheck == null)
                        {
                            Debug.Assert(false, "Polygon breakdown returned null.");
                        }
                        else
                        {
                            foreach (var decomposition in nullCheck)
                            {
                                Area newArea = MakeArea(decomposition, triangleBreakdownSketch);
                                polyorzero.AddBreakdownArea(newArea);
                            }
                        }



                    }


                }

                // Clears the selection on the sketch that received the new areas before the
                // results are returned.
                triangleBreakdownSketch.DeselectAll();

                return triangleBreakdownSpace;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("Error during polygon calculation" + ex.ToString());
                // Bare throw rethrows the same exception with its stack trace after logging.
                throw;
            }
        }


        /// <summary>
        /// Builds a closed outline: points A, B, C give lines A-B, B-C and C-A, and two points give
        /// A-B and B-A.
        /// </summary>
        internal static Area MakeArea(List<PointF> listOfPoints, Sketch sketch)
        {
            if (listOfPoints.Count < 2)
            {
                throw new Exception("Area must have at least 2 points.");
            }

            Area newArea = new Area(sketch);
            // Construction runs between Suspend and Resume, and FormatArea is applied before
            // Resume.
            newArea.Suspend();

            new Line(newArea, listOfPoints[0], listOfPoints[1]);
            for (int i = 2; i < listOfPoints.Count; i++)
            {
                // Each line starts at the previous line's End rather than at listOfPoints[i - 1].
                new Line(newArea, newArea.Lines[newArea.Lines.Count - 1].End, listOfPoints[i]);
            }

            new Line(newArea, newArea.Lines[newArea.Lines.Count - 1].End, newArea.Lines[0].Start);

            BreakdownCalculator.FormatArea(newArea);

            newArea.Resume();


            return newArea;
        }



    }

}
