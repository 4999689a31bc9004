/*
 * Builds one Area on a Sketch step by step. After a starting point is set, each Move or
 * AddNextPoint call either draws a Line from the current point or only shifts the pen. The final
 * segment, or CloseArea, joins back to the first line's start. Distances given to the Move methods
 * are in area units and are scaled to pixels by SizeUOM.PixelsPerUnit. Start-position moves throw
 * once any line exists. Label moves only add up an offset, which closing applies to the area's
 * name and dimension labels before it deletes any labels switched off.
 */
using System;
using System.Drawing;
using PriveNex;
using PriveNex.UOMs;

namespace PriveNex.Conversion
{
    /// <summary>
    /// Easy class for building areas.
    /// </summary>
    public class AreaBuilder
    {
        #region Members

        /// <summary>
        /// Pixel offset added up by the MoveXxxSketchLabel calls. Closing adds it once to both area
        /// labels, and skips it while it is still (0,0).
        /// </summary>
        private PointF sketchLabelAdjustment;

        /// <summary>
        /// Will configure area labeling to be displayed or not displayed.
        /// </summary>
        internal bool DisplayNameLabel = true;

		/// <summary>
		/// Will configure area dimension labeling to be displayed or not displayed.
		/// </summary>
        internal bool DisplaySizeLabel = true;
        private PointF areaStartingPoint = new PointF(0, 0);
        private PointF currentPoint = new PointF(0, 0);
        private Sketch parentSketch;
        private Area area;
        private Line currentLine = null;

        #endregion Members

        #region Methods

        /// <summary>
        /// The Area is created at once, so GetArea and SizeUOM work before any point is added.
        /// </summary>
        public AreaBuilder(Sketch sketch)
        {
            parentSketch = sketch;
            area = new Area(parentSketch); 
            area.templateHasBeenInitialized = true;
        }

        /// <summary>
        /// Straight distance between two points.
        /// </summary>
        internal static float DistanceBetweenPoints(PointF a, PointF b)
        {
            // Euclidean distance, e.g. (0,0) to (3,4) gives 5. AddNextPoint uses it to accept a
            // closing point within 0.0001 of the start.
            return (float)System.Math.Sqrt(System.Math.Pow(a.X - b.X, 2) + System.Math.Pow(a.Y - b.Y, 2));
        }

        /// <summary>
        /// Get the completed area.
        /// </summary>
        public Area GetArea() { return area; }

        /// <summary>
        /// Must be called first before calling MoveUp, MoveDown, MoveLeft and MoveRight.
        /// </summary>
        public void SetAreaStartingPoint(PointF point) { areaStartingPoint = point; currentPoint = point; }

        /// <summary>
        /// Get the current point that extensions should start at.
        /// </summary>
        public PointF CurrentPoint { get { return currentPoint; } }

        /// <summary>
        /// Y grows downward, so moving up subtracts. The distance is in area units, e.g. 10 units
        /// at 4 pixels per unit moves 40 pixels. addPoint and finalPoint go straight to
        /// AddNextPoint.
        /// </summary>
        public void MoveUp(float distance, bool addPoint, bool finalPoint)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X, currentPoint.Y - distance);
            AddNextPoint(nextPoint, addPoint, finalPoint);
        }

        /// <summary>
        /// Same scaling as MoveUp, but Y increases.
        /// </summary>
        public void MoveDown(float distance, bool addPoint, bool finalPoint)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X, currentPoint.Y + distance);
            AddNextPoint(nextPoint, addPoint, finalPoint);
        }

        /// <summary>
        /// Same scaling as MoveUp, applied to X.
        /// </summary>
        public void MoveRight(float distance, bool addPoint, bool finalPoint)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X + distance, currentPoint.Y);
            AddNextPoint(nextPoint, addPoint, finalPoint);
        }

        /// <summary>
        /// Same scaling as MoveUp, subtracting from X.
        /// </summary>
        public void MoveLeft(float distance, bool addPoint, bool finalPoint)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X - distance, currentPoint.Y);
            AddNextPoint(nextPoint, addPoint, finalPoint);
        }

        /// <summary>
        /// With addPoint true it draws a line ending at nextPoint, and with false it only moves the
        /// pen there. The first drawn line always starts at areaStartingPoint, not at currentPoint,
        /// so pen-only moves made before it do not change where it starts. Throws
        /// ConversionException once area.Continuous is true.
        /// </summary>
        public void AddNextPoint(PointF nextPoint, bool addPoint, bool finalPoint)
        {
            if (area.Continuous)
                throw new ConversionException("Area is already closed.");

            if (addPoint)
            {
                // No line exists yet, so this segment starts at the starting point and finalPoint
                // is not checked for it.
                if (currentLine == null) // this is the first point
                {
                    currentLine = new Line(area, areaStartingPoint, nextPoint);
                }
                else
                {
                    if (finalPoint)
                    {
                        // The closing point must match the start. A gap under 0.0001 pixels, such
                        // as float rounding from scaled distances, is accepted, and a larger one
                        // throws.
                        if (nextPoint != areaStartingPoint)
                        {
                            if (DistanceBetweenPoints(nextPoint, areaStartingPoint) < .0001f)
                            {
                                // rounding issues? don't worry about the differences
                            }
                            else
                            {
                                throw new ConversionException("Starting point is not the same as ending point. Starting point: " + areaStartingPoint.ToString() + " Ending Point: " + nextPoint.ToString());
                            }
                        }

                        // Closes onto the first line's Start rather than nextPoint, so any tiny
                        // gap accepted above does not carry into the shape.
                        currentLine = new Line(area, currentLine.End, area.StartingLine.Start);
                        if (sketchLabelAdjustment != PointF.Empty) // move the area labels just for this area
                        {
                            // update the dimension label
                            area.DimensionLabel.Location = new PointF(area.DimensionLabel.Location.X + sketchLabelAdjustment.X, area.DimensionLabel.Location.Y + sketchLabelAdjustment.Y);
                            // update the name label
                            area.NameLabel.Location = new PointF(area.NameLabel.Location.X + sketchLabelAdjustment.X, area.NameLabel.Location.Y + sketchLabelAdjustment.Y);
                        }

						// Labels are deleted only at close, so both flags must be set before the
						// final point is added.
						if (!DisplayNameLabel) area.NameLabel.Delete();
						if (!DisplaySizeLabel) area.DimensionLabel.Delete();
                    }
                    else
                        currentLine = new Line(area, currentLine.End, nextPoint);
                }
                // The pen follows the new line's end, which is nextPoint except on the closing
                // segment, where it is the first line's start.
                currentPoint = currentLine.End.Location;
            }
            else
                currentPoint = nextPoint;
        }

        /// <summary>
        /// Closes the area explicitly from the last line's end back to the start, with the same
        /// label shift and deletions as a finalPoint call. It reads currentLine.End, so at least
        /// one line must have been drawn.
        /// </summary>
        public void CloseArea()
        {
            if (area.Continuous)
                throw new ConversionException("Area is already closed.");
            
            currentLine = new Line(area, currentLine.End, area.StartingLine.Start);
            if (sketchLabelAdjustment != PointF.Empty) // move the area labels just for this area
            {
                // update the dimension label
                area.DimensionLabel.Location = new PointF(area.DimensionLabel.Location.X + sketchLabelAdjustment.X, area.DimensionLabel.Location.Y + sketchLabelAdjustment.Y);
                // update the name label
                area.NameLabel.Location = new PointF(area.NameLabel.Location.X + sketchLabelAdjustment.X, area.NameLabel.Location.Y + sketchLabelAdjustment.Y);
            }

			if (!DisplayNameLabel) area.NameLabel.Delete();
			if (!DisplaySizeLabel) area.DimensionLabel.Delete();
        }

        internal void RemoveArea()
        {
            area.Delete();
        }

        /// <summary>
        /// Moves both the start and the pen, relative to the current point, so calls add up: up 2
        /// then right 3 units lands 2 up and 3 right of the first start. Throws once the area has
        /// any line.
        /// </summary>
        public void MoveUpStartPosition(float distance)
        {
            if (area.Lines.Count > 0)
                throw new Exception("This function is not allowed once the area is started.");

            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X, currentPoint.Y - distance);
            this.areaStartingPoint = nextPoint;
            this.currentPoint = nextPoint;
        }

        public void MoveDownStartPosition(float distance)
        {
            if (area.Lines.Count > 0)
                throw new Exception("This function is not allowed once the area is started.");
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X, currentPoint.Y + distance);
            this.areaStartingPoint = nextPoint;
            this.currentPoint = nextPoint;
        }

        public void MoveRightStartPosition(float distance)
        {
            if (area.Lines.Count > 0)
                throw new Exception("This function is not allowed once the area is started.");
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X + distance, currentPoint.Y);
            this.areaStartingPoint = nextPoint;
            this.currentPoint = nextPoint;
        }

        public void MoveLeftStartPosition(float distance)
        {
            if (area.Lines.Count > 0)
                throw new Exception("This function is not allowed once the area is started.");
            distance *= area.SizeUOM.PixelsPerUnit;
            PointF nextPoint = new PointF(currentPoint.X - distance, currentPoint.Y);
            this.areaStartingPoint = nextPoint;
            this.currentPoint = nextPoint;
        }

        /// <summary>
        /// Only adds to sketchLabelAdjustment in pixels, and no label moves until the area closes.
        /// Calls add up, so up 2 then down 2 leaves no shift.
        /// </summary>
        public void MoveUpSketchLabel(float distance) 
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            sketchLabelAdjustment = new PointF(sketchLabelAdjustment.X, sketchLabelAdjustment.Y - distance);
        }

        public void MoveDownSketchLabel(float distance)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            sketchLabelAdjustment = new PointF(sketchLabelAdjustment.X, sketchLabelAdjustment.Y + distance);
        }

        public void MoveRightSketchLabel(float distance)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            sketchLabelAdjustment = new PointF(sketchLabelAdjustment.X + distance, sketchLabelAdjustment.Y);
        }
        
        public void MoveLeftSketchLabel(float distance)
        {
            distance *= area.SizeUOM.PixelsPerUnit;
            sketchLabelAdjustment = new PointF(sketchLabelAdjustment.X - distance, sketchLabelAdjustment.Y);
        }

        /// <summary>
        /// Sets the arc height of the most recent line. With adjustForUOM false the value is taken
        /// as pixels already. A line must exist first.
        /// </summary>
        public void ArcLastLine(float arcDistance, bool adjustForUOM)
        {
            if (adjustForUOM)
                arcDistance *= area.SizeUOM.PixelsPerUnit;
            currentLine.ArcHeight = arcDistance;
        }

        #endregion Methods
    }
}
