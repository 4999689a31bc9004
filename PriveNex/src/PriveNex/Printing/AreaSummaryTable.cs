/*
 * Lays out and draws a two-column area summary table for a sketch using System.Drawing. Assigning
 * Sketch counts continuous living and non-living areas and sums their sizes. When the breakdown
 * page setting is on, it also computes a polygon breakdown and sizes Rows to fit it. Width, Height
 * and LineHeight then tell the caller how much space to reserve. Print draws everything on its
 * first call: living areas go on the left. The right half holds either the non-living areas or, in
 * breakdown mode, the per-area calculation, with non-living areas stacked under the living ones.
 * Graphics must be set before LineHeight, Height or Print is used, and each drawing method undoes
 * the transform it applies.
 */
using System;
using System.Drawing;

namespace PriveNex.Printing
{
    class AreaSummaryTable
    {
        #region Public

        /// <summary>
        /// Captured from the breakdown page setting in the constructor; Print uses this copy to
        /// choose between the side-by-side and the breakdown layout.
        /// </summary>
        internal bool PrintBreakDown
        {
            get
            {
                return printBreakDown;
            }
        }
        private bool printBreakDown = false;

        private float width = 0;
        /// <summary>
        /// Reads as zero while the area summary is turned off, so a caller that adds this width to
        /// its layout reserves no space; the stored value returns once the setting is on again.
        /// </summary>
        public float Width
        {
            get
            {
                if (!ApplicationSettings.PrintAreaSummary) return 0;
                return width;
            }
            set
            {
                width = value;
            }
        }

        /// <summary>
        /// Row count times line height, converted to a whole number; for example, 8 rows at a line
        /// height of 17.5 give 140. Zero while the area summary is off.
        /// </summary>
        public float Height
        {
            get
            {
                if (!ApplicationSettings.PrintAreaSummary) return 0;
                return Convert.ToInt32(Rows * LineHeight);
            }
        }

        /// <summary>
        /// Added to each measured line height and used as the inset of text inside its cell; half
        /// of it is the left and top margin of each string.
        /// </summary>
        float cellPadding = 5;
        public float CellPadding
        {
            get
            {
                return cellPadding;
            }
            set
            {
                cellPadding = value;
            }
        }

        /// <summary>
        /// Filled by the Sketch setter and read by Print; only areas flagged continuous are counted
        /// or summed.
        /// </summary>
        int numberOfLivingAreas = 0;
        int numberOfNonLivingAreas = 0;
        float totalLivingArea = 0;
        float totalNonLivingArea = 0;
        private bool multiPage = false;
        private float maxFirstPageHeight;

        public float MaxFirstPageHeight
        {
            get { return maxFirstPageHeight; }
            set { maxFirstPageHeight = value; }
        }


        Sketch sketch;
        public Sketch Sketch
        {
            get
            {
                return sketch;
            }
            set
            {
                sketch = value;

                #region Calculate Size
                // Counts and totals are reset first because the setter can run again with another
                // sketch; without this the sums would accumulate.
                numberOfLivingAreas = 0;
                numberOfNonLivingAreas = 0;
                totalLivingArea = 0;
                totalNonLivingArea = 0;
                foreach (Area a in sketch.Areas)
                {
                    if (a.LivingArea && a.Continuous)
                    {
                        numberOfLivingAreas++;
                        totalLivingArea += a.Size;
                    }
                    if (!a.LivingArea && a.Continuous)
                    {
                        numberOfNonLivingAreas++;
                        totalNonLivingArea += a.Size;
                    }
                }
                // Without a breakdown the two columns sit side by side, so the taller column
                // decides, plus one header row and one total row; 4 living and 2 non-living areas
                // give 6 rows.
                rows = System.Math.Max(numberOfLivingAreas, numberOfNonLivingAreas) + 2;
                #endregion

                #region Include Breakdown
                // Breakdown mode stacks non-living areas under the living ones on the left and
                // puts the calculation on the right, so rows is rebuilt from zero as the larger of
                // the two column heights.
                if (!MultiPage && ApplicationSettings.PrintBreakdownPage)
                {
                    rows = 0;
                    #region breakdown
                    // A failed calculation is logged to the trace and replaced by an empty result,
                    // so printing still goes ahead with only the calculation header.
                    try
                    {
                        breakdown = PolygonBreakdownCalculator.ChooseBetterBreakdownCalculate(sketch, null);
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Trace.WriteLine("There was an error calculating the breakdown: " + e);
                        breakdown = new BreakdownCalculator.BreakdownResults(sketch, new BreakdownCalculator.BreakdownResults.AreaBreakdown[0]);
                    }

                    #endregion

                    // The living block needs a header, one row per area and the total row at the
                    // bottom.
                    if (numberOfLivingAreas != 0)
                        rows += numberOfLivingAreas + 2;
                    // The non-living block needs only a header and its rows, since no non-living
                    // total is drawn in this mode.
                    if (numberOfNonLivingAreas != 0)
                        rows += numberOfNonLivingAreas + 1;
                    // Right column: one header row, then for each living breakdown one label row
                    // plus one row per triangle and per arc. Example: 3 living and 2 non-living
                    // areas give 5 + 3 = 8 rows on the left; two living breakdowns of two
                    // triangles each give 1 + 3 + 3 = 7, so Rows is 8.
                    int counter = 1; // top bar
                    foreach (BreakdownCalculator.BreakdownResults.AreaBreakdown ab in breakdown.Breakdowns)
                    {
                        if (ab.Area.LivingArea)
                        {
                            counter += ab.Arcs.Length + ab.Triangles.Length + 1;
                        }
                    }
                    rows = System.Math.Max(rows, counter);
                }
                #endregion
            }
        }
        /// <summary>
        /// Set only by the Sketch setter in breakdown mode and null otherwise;
        /// PrintAreaBreakdownRows reads it through Breakdown.
        /// </summary>
        BreakdownCalculator.BreakdownResults breakdown = null;
        public BreakdownCalculator.BreakdownResults Breakdown
        {
            get
            {
                return breakdown;
            }
        }


        /// <summary>
        /// Setting true throws NotImplementedException, so the flag stays false and every MultiPage
        /// test below takes its single-page path.
        /// </summary>
        public bool MultiPage
        {
            get
            {
                return multiPage;
            }
            set
            {
                if (value)
                    throw new NotImplementedException("MultiPage output is has not been completed.");
                multiPage = value;
            }
        }

        int rows = 0;
        public int Rows
        {
            get { return rows; }
        }

        Graphics graphics;
        public Graphics Graphics
        {
            get
            {
                return graphics;
            }
            // Changing the drawing surface clears the cached line height so that it is measured
            // again on the new surface.
            set
            {
                lineHeight = -1;
                graphics = value;
            }
        }

        #region Printing

        Font font = new Font("Arial", 8);
        public Font Font
        {
            get
            {
                return font;
            }
            // Changing the font also clears the cached line height; the bold header and total text
            // is derived from this font when drawing.
            set
            {
                lineHeight = -1;
                font = value;
            }
        }

        /// <summary>
        /// -1 marks the value as not yet measured. The first read measures the height of "H" in the
        /// current font on Graphics and adds CellPadding, so Graphics must be set by then.
        /// </summary>
        float lineHeight = -1;
        public float LineHeight
        {
            get
            {
                if (lineHeight == -1)
                    lineHeight = Graphics.MeasureString("H", font).Height + CellPadding;
                return lineHeight;
            }
        }

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// printBreakDown and the Sketch setter both read the breakdown setting during
        /// construction, so the layout flag and the computed Rows agree; Graphics and Width are set
        /// before Sketch.
        /// </summary>
        public AreaSummaryTable(Sketch sketch, Graphics graphics, int width)
        {
            printBreakDown = ApplicationSettings.PrintBreakdownPage;
            Graphics = graphics;
            Width = width;
            this.Sketch = sketch;
        }
        #endregion

        #region Printing

        /// <summary>
        /// Counts calls to Print: the first call draws the whole table, and any later call goes to
        /// the breakdown printer.
        /// </summary>
        int page = 0;
        public bool Print(int x, int y)
        {
            page++;
            if (page == 1)
            {
                // With the summary off, nothing is drawn and no transform is applied; the result
                // asks for another page only in multi-page breakdown mode.
                if (!ApplicationSettings.PrintAreaSummary)
                    return MultiPage && ApplicationSettings.PrintBreakdownPage;
                // All drawing below uses table-relative coordinates; this translation is undone at
                // the end of the block.
                Graphics.TranslateTransform(x, y);
                int numberOfConsumedRows = 0;
                if (numberOfLivingAreas != 0)
                {
                    PrintAreaSummaryRows(true, 0, 0, ref numberOfConsumedRows);
                }
                if (!MultiPage && printBreakDown)
                {
                    if (numberOfNonLivingAreas != 0)
                    {
                        // PrintAreaSummaryRows draws its header at the current index, which here
                        // still holds the last living row, so one is added to start the non-living
                        // block on the next row.
                        if (numberOfLivingAreas != 0)
                            numberOfConsumedRows += 1;
                        PrintAreaSummaryRows(false, 0, 0, ref numberOfConsumedRows);
                    }
                    PrintAreaBreakdownRows();
                }
                else
                {
                    // In the side-by-side layout the non-living column starts again at the top
                    // row, shifted to the right half.
                    numberOfConsumedRows = 0;
                    if (numberOfNonLivingAreas != 0)
                    {
                        PrintAreaSummaryRows(false, Convert.ToInt32(Width / 2f), 0, ref numberOfConsumedRows);
                    }
                }

                // The living total sits in the last row, Rows - 1, on the left half as white bold
                // text on black, with the value right-aligned to the middle line.
                if (numberOfLivingAreas != 0)
                {
                    Graphics.FillRectangle(new SolidBrush(Color.Black), 0, (Rows - 1) * LineHeight, Width / 2f, LineHeight);
                    Graphics.DrawString("Total Living Area (rounded):", new Font(Font, FontStyle.Bold), new SolidBrush(Color.White), CellPadding / 2f, (Rows - 1) * LineHeight + CellPadding / 2);
                    Graphics.DrawString(Sketch.UOM.AreaMeasure(totalLivingArea, ApplicationSettings.Rounding), new Font(Font, FontStyle.Bold), new SolidBrush(Color.White), Width / 2 - Graphics.MeasureString(Sketch.UOM.AreaMeasure(totalLivingArea, ApplicationSettings.Rounding), Font).Width - CellPadding / 2f, (Rows - 1) * LineHeight + CellPadding / 2);
                }
                // A non-living total on the right half is drawn only in side-by-side mode, because
                // in breakdown mode the right half holds the calculation.
                if (MultiPage || !ApplicationSettings.PrintBreakdownPage)
                {
                    if (numberOfNonLivingAreas != 0)
                    {
                        Graphics.FillRectangle(new SolidBrush(Color.Black), Width / 2f, (Rows - 1) * LineHeight, Width / 2f, LineHeight);
                        Graphics.DrawString("Total Non-Living Area (rounded):", new Font(Font, FontStyle.Bold), new SolidBrush(Color.White), Width / 2f + CellPadding / 2f, (Rows - 1) * LineHeight + CellPadding / 2);
                        Graphics.DrawString(Sketch.UOM.AreaMeasure(totalNonLivingArea, ApplicationSettings.Rounding), new Font(Font, FontStyle.Bold), new SolidBrush(Color.White), Width - Graphics.MeasureString(Sketch.UOM.AreaMeasure(totalNonLivingArea, ApplicationSettings.Rounding), Font).Width - CellPadding / 2f, (Rows - 1) * LineHeight + CellPadding / 2);
                    }
                }
                // A bar CellPadding/2 wide, centred on the middle line, separates the halves; a
                // one-pixel border then goes around Width by Height.
                Graphics.FillRectangle(new SolidBrush(Color.Black), Width / 2f - CellPadding / 4, 0, CellPadding / 2, Height);
                Graphics.DrawRectangle(new Pen(Color.Black, 1), 0, 0, Width, Height);
                Graphics.TranslateTransform(-x, -y);
                // page is 1 here, so the result is true only in multi-page breakdown mode, which
                // tells the caller that another page is needed.
                return (page == 1 && MultiPage && ApplicationSettings.PrintBreakdownPage);
            }
            else
                return PrintAreaBreakdownRows();
        }

        /// <summary>
        /// Draws the calculation column in the right half on page 1 and returns false; later pages
        /// throw NotImplementedException. The header goes in row 0, then each living area gets a
        /// label row followed by one row per triangle and one per arc, matching the counter in the
        /// Sketch setter.
        /// </summary>
        private bool PrintAreaBreakdownRows()
        {
            if (page == 1)
            {
                int numberOfConsumedRows = 0;
                Graphics.TranslateTransform(Width / 2f, 0);
                Graphics.FillRectangle(new SolidBrush(Color.Black), 0, numberOfConsumedRows * LineHeight, Width / 2f, LineHeight);
                Graphics.DrawString("Area Calculation", new Font(Font, FontStyle.Bold), new SolidBrush(Color.White), CellPadding / 2f, CellPadding / 2f);
                foreach (BreakdownCalculator.BreakdownResults.AreaBreakdown b in Breakdown.Breakdowns)
                {
                    if (!b.Area.LivingArea)
                        continue;
                    // The row index advances before drawing, so the first area label lands on row
                    // 1 under the header; a separator line goes above every label except the
                    // first.
                    numberOfConsumedRows++;
                    if (numberOfConsumedRows > 1)
                    {
                        Graphics.DrawLine(new Pen(Color.Black, 1), 0, numberOfConsumedRows * LineHeight, Width / 2f, numberOfConsumedRows * LineHeight);
                    }
                    #region Area Label
                    Graphics.DrawString(b.Area.Name, new Font(Font, FontStyle.Bold), new SolidBrush(Color.Black), CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2);
                    // The right side of the label row shows the multiplier with two decimals and
                    // the area size text, right-aligned to the column edge.
                    Graphics.DrawString("x " + b.Area.Multiplier.ToString("F2") + " = " + b.Area.AreaSizeText, new Font(Font, FontStyle.Bold), new SolidBrush(Color.Black), Width / 2 - CellPadding / 2 - Graphics.MeasureString("x " + b.Area.Multiplier.ToString("F2") + " = " + b.Area.AreaSizeText, Font).Width, numberOfConsumedRows * LineHeight + CellPadding / 2);
                    #endregion
                    int startRow = numberOfConsumedRows;
                    #region Triangles
                    foreach (Area t in b.Triangles)
                    {
                        numberOfConsumedRows++;
                        // Stripes are counted from the label row, so the first piece row of each
                        // area is shaded and the next is not, whatever the absolute row.
                        if ((numberOfConsumedRows - startRow) % 2 == 1)
                        {
                            Graphics.FillRectangle(new SolidBrush(Color.LightGray), 0, numberOfConsumedRows * LineHeight, Width / 2f, LineHeight);
                        }
                        // Three-sided pieces are marked with the Greek capital delta; other pieces
                        // get a small outlined square.
                        if (t.Lines.Count == 3)
                        {
                            Graphics.DrawString(Char.ConvertFromUtf32(Char.ConvertToUtf32("\u0394", 0)), Font, new SolidBrush(Color.Black), CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        }
                        else
                        {
                            Graphics.DrawRectangle(new Pen(new SolidBrush(Color.Black), 2), CellPadding / 2f + 2, numberOfConsumedRows * LineHeight + CellPadding / 2f + 2, 10, 10);
                        }
                        // The two side lengths are right-aligned at one eighth and one quarter of
                        // the full width, measured without the trailing " x", which extends past
                        // that point.
                        Graphics.DrawString(t.Lines[0].dimensionLabel.Text + " x", Font, new SolidBrush(Color.Black), CellPadding / 2 + Width / 8 - Graphics.MeasureString(t.Lines[0].dimensionLabel.Text, Font).Width, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        Graphics.DrawString(t.Lines[1].dimensionLabel.Text + " x", Font, new SolidBrush(Color.Black), CellPadding / 2f + Width / 4 - Graphics.MeasureString(t.Lines[1].dimensionLabel.Text, Font).Width, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        double theta = Math.MeasureAngle(t.Lines[0].End.Location, t.Lines[0].Start.Location, t.Lines[1].End.Location);
                        // The factor is 1 for a four-sided piece, giving length times width; for a
                        // triangle it is half the absolute sine of the measured angle. Example:
                        // sides 10 and 6 with a sine of 1 give a factor of 0.50 and an area of 30.
                        if (t.Lines.Count == 4)
                        {
                            theta = 1;
                        }
                        else
                        {
                            theta = System.Math.Abs(System.Math.Sin(theta) / 2.0);
                        }
                        double tempArea = System.Math.Abs(Convert.ToDouble(t.Lines[0].Length * t.Lines[1].Length) * theta);
                        Graphics.DrawString(theta.ToString("F2") + " =", Font, new SolidBrush(Color.Black), CellPadding / 2f + Width * .375f - Graphics.MeasureString(theta.ToString("F2"), Font).Width, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        // The piece area is shown rounded to hundredths in the piece's own unit,
                        // right-aligned to the column edge.
                        Graphics.DrawString(t.SizeUOM.AreaMeasure((float)tempArea, Rounding.Hundredths), Font, new SolidBrush(Color.Black), Width / 2f - Graphics.MeasureString(t.SizeUOM.AreaMeasure((float)tempArea, Rounding.Hundredths), Font).Width - CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                    }
                    #endregion
                    #region arc
                    foreach (BreakdownCalculator.BreakdownResults.AreaBreakdown.Arc arc in b.Arcs)
                    {
                        numberOfConsumedRows++;
                        if ((numberOfConsumedRows - startRow) % 2 == 1)
                        {
                            Graphics.FillRectangle(new SolidBrush(Color.LightGray), 0, numberOfConsumedRows * LineHeight, Width / 2f, LineHeight);
                        }
                        Graphics.DrawString("Arc", Font, new SolidBrush(Color.Black), CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        // which is the arc height?
                        Line arcHeight;
                        Line chordLength;
                        if (arc.Area.Lines[0].ArcHeight != 0)
                        {
                            arcHeight = arc.Area.Lines[0];
                            chordLength = arc.Area.Lines[1];
                        }
                        else
                        {
                            arcHeight = arc.Area.Lines[1];
                            chordLength = arc.Area.Lines[0];
                        }
                        Graphics.DrawString("Chord: " + chordLength.dimensionLabel.Text, Font, new SolidBrush(Color.Black), CellPadding / 2f + Width * .0625f, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        // Subtractive arcs get a minus sign on both the height and the area text;
                        // the height itself is printed as an absolute value.
                        Graphics.DrawString("Arc: " + (!arc.Additive ? "-" : "") + arcHeight.UOM.LengthMeasure((float)System.Math.Abs(arcHeight.ArcHeight)), Font, new SolidBrush(Color.Black), CellPadding / 2f + Width * .25f, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                        Graphics.DrawString((!arc.Additive ? "-" : "") + arc.Area.AreaSizeText, Font, new SolidBrush(Color.Black), Width / 2f - Graphics.MeasureString((!arc.Additive ? "-" : "") + arc.Area.AreaSizeText, Font).Width - CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2f);
                    }
                    #endregion
                }
                // Undoes the shift to the right half so the caller's transform is as it was.
                Graphics.TranslateTransform(-Width / 2f, 0);
                return false;
            }
            else
                throw new NotImplementedException("Someone must implement printing a full page breakdown here.");
        }

        /// <summary>
        /// Draws one block of the summary offset by (x, y): a header at the current row, then one
        /// row per continuous area of the requested kind, in sketch order. numberOfConsumedRows is
        /// passed by reference so the caller learns the index of the last row used.
        /// </summary>
        private void PrintAreaSummaryRows(bool livingArea, int x, int y, ref int numberOfConsumedRows)
        {
            Graphics.TranslateTransform(x, y);
            Graphics.FillRectangle(new SolidBrush(Color.Black), 0, numberOfConsumedRows * LineHeight, Width / 2f, LineHeight);
            Graphics.DrawString(livingArea ? "Living Area" : "Nonliving Area", new Font(Font, FontStyle.Bold), new SolidBrush(Color.White), CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2);
            // The sign flips before each row, so the first area row is white, the second light
            // gray, and so on alternately.
            int tempSign = 1;
            for (int k = 0; k < Sketch.Areas.Count; k++)
            {
                if (Sketch.Areas[k].LivingArea == livingArea && Sketch.Areas[k].Continuous)
                {
                    tempSign *= -1;
                    numberOfConsumedRows++;
                    // calc x coord for alignment
                    float x1 = Width / 2f - CellPadding / 2f - Graphics.MeasureString(Sketch.Areas[k].SizeUOM.AreaMeasure(Sketch.Areas[k].Size, Rounding.Hundredths), Font).Width;
                    // fill the cell (if odd fill it)
                    Graphics.FillRectangle(tempSign == 1 ? new SolidBrush(Color.LightGray) : new SolidBrush(Color.White), 0, numberOfConsumedRows * LineHeight, Width / 2f, LineHeight);
                    // draw the name the size
                    Graphics.DrawString(Sketch.Areas[k].Name, Font, new SolidBrush(Color.Black), CellPadding / 2f, numberOfConsumedRows * LineHeight + CellPadding / 2);
                    Graphics.DrawString(Sketch.Areas[k].SizeUOM.AreaMeasure(sketch.Areas[k].Size, Rounding.Hundredths), Font, new SolidBrush(Color.Black), x1, numberOfConsumedRows * LineHeight + CellPadding / 2);
                }
            }
            Graphics.TranslateTransform(-x, -y);
        }
        #endregion
    }
}
